/*
 * On enable, shows worldSnow and hides localSnow in the game scene, and does the reverse in every
 * other scene.
 */
using UnityEngine;

public class ParticleWorldSpace : MonoBehaviour
{

    public GameObject worldSnow;
    public GameObject localSnow;

    void OnEnable()
    {
        if (ScenesManager.Instance.currentScene == ScenesManager.GScenes.game)
        {
            worldSnow.SetActive(true);
            localSnow.SetActive(false);
        }
        else
        {
            worldSnow.SetActive(false);
            localSnow.SetActive(true);
        }
    }
}
