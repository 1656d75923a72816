/*
 * Holds the pachinko coin multiplier in a static ObscuredInt shared by every instance, behind a
 * lazily found singleton. InitPachinko sets it to 2 and MultiplierIncrease adds 2. The
 * MulitplierCycler coroutine steps it through 2, 3, 4, 5 and 10, one second apart, each time
 * writing it to the child TextMeshPro and broadcasting MultiplierUpdated to the GUIPachinko
 * object, then sets it back to 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;

public class PachinkoCartMultiplier : MonoBehaviour
{
    public static ObscuredInt multiplier;

    private static PachinkoCartMultiplier _instance;

    public static PachinkoCartMultiplier Instance
    {
        get
        {
            if (_instance == null)
            {
                // If no instance is in the scene this stays null and the search is repeated on the
                // next access.
                _instance = FindObjectOfType(typeof(PachinkoCartMultiplier)) as PachinkoCartMultiplier;
            }
            return _instance;
        }
    }


    TextMeshPro tm;



    void Awake()
    {
        tm = GetComponentInChildren<TextMeshPro>();
    }

    public void MultiplierIncrease()
    {
        // After InitPachinko the value is 2, so one hit makes 4 and two hits make 6.
        multiplier += 2;
    }

    //Сбросить сопрограмму.
    public void StopPachinko()
    {
        // Stopping by name only affects coroutines that were started on this behaviour with the
        // string overload of StartCoroutine.
        StopCoroutine("MyDelayMethod");
        StopCoroutine("MulitplierCycler");
    }

    public void InitPachinko()
    {
        multiplier = 2;
    }

    void SetMulti()
    {
        tm.text = multiplier.ToString();
        GUIPachinko.Instance.gameObject.BroadcastMessage("MultiplierUpdated", SendMessageOptions.DontRequireReceiver);
    }

    IEnumerator MulitplierCycler()
    {
        float myWait = 1f;

        multiplier = 2;
        SetMulti();
        // Yielding the nested coroutine makes the cycler wait until MyDelayMethod finishes its
        // delay.
        yield return StartCoroutine("MyDelayMethod", myWait);
        multiplier = 3;
        SetMulti();
        yield return StartCoroutine("MyDelayMethod", myWait);
        multiplier = 4;
        SetMulti();
        yield return StartCoroutine("MyDelayMethod", myWait);
        multiplier = 5;
        SetMulti();
        yield return StartCoroutine("MyDelayMethod", myWait);
        multiplier = 10;
        SetMulti();
        yield return StartCoroutine("MyDelayMethod", myWait);
        InitPachinko();
    }

    /// <summary>
    /// Inside MulitplierCycler the local myWait of 1 second shadows this field.
    /// </summary>
    float myWait = 0.2f;

    IEnumerator MyDelayMethod(float delay)
    {
        yield return new WaitForSeconds(delay);        
    }
}
