/*
 * Shows or hides two sign objects together. The second sign's image swaps between the dog sprite
 * in mixed mode and the snail sprite otherwise. Every time this component is enabled, both signs
 * are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnailSignManager : MonoBehaviour
{
    public GameObject snailSign;
    public GameObject snailSign2;

    public Sprite snail;
    public Sprite dog;

    private static SnailSignManager _instance;
    public static SnailSignManager Instance
    {
        get
        {
            if(_instance == null) 
                _instance = GameObject.FindObjectOfType(typeof(SnailSignManager)) as SnailSignManager;
            return _instance;
        }
    }
    
    public void SetSlowSpeedMode(bool mixed)
    {
        if(mixed)
        {
            snailSign2.GetComponent<Image>().sprite = dog;
        }else{
            snailSign2.GetComponent<Image>().sprite = snail;
        }
    }

    void OnEnable()
    {
        SetSnailSign(false);
    }
    
    public void SetSnailSign(bool mode)
    {
        snailSign.SetActive(mode);
        snailSign2.SetActive(mode);
    }
}
