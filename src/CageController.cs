/*
 * Shows or hides the cage object. It starts hidden, Encage shows it, and Decage, KillDIY and
 * AvatarDespawn hide it. RegisterCallCage passes this controller to a People instance.
 */
using UnityEngine;

public class CageController: MonoBehaviour
{
    public GameObject cage;

    void Start()
    {
        SetCage(false);
    }

    public void RegisterCallCage(People peeps)
    {
        peeps.RegisterCage(this);
    }

    public void KillDIY()
    {
        Decage();
    }

    public void AvatarDespawn()
    {
        Decage();
    }
    
    public void Encage()
    {
        SetCage(true);
    }

    public void Decage()
    {
        SetCage(false);
    }
    
    private void SetCage(bool mode)
    {
        cage.SetActive(mode);
    }
}
