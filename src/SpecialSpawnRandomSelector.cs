/*
 * On the first OnSubWaveStart after being enabled, unsubscribes and shows exactly one randomly
 * chosen child transform, turning the others off.
 */
using UnityEngine;

public class SpecialSpawnRandomSelector : MonoBehaviour
{
    public Transform[] children;

    void OnEnable()
    {
        SPECIAL_SpawnController.OnSubWaveStart += SubWaveInit;
    }

    void OnDisable()
    {
        SPECIAL_SpawnController.OnSubWaveStart -= SubWaveInit;
    }

    public void SubWaveInit()
    {
        // Unsubscribing here means only the first sub-wave after each enable picks a child.
        SPECIAL_SpawnController.OnSubWaveStart -= SubWaveInit;
        SelectRandomChild();
    }

    private void SelectRandomChild()
    {
        int idx = UnityEngine.Random.Range(0, children.Length);

        foreach (Transform child in children)
        {
            child.gameObject.SetActive(false);
        }

        // The index was picked before the loop, and it is then reactivated after every child was
        // switched off.
        children[idx].gameObject.SetActive(true);
    }
}
