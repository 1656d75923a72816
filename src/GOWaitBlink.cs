/*
 * Alternates two objects on a timer driven by Update: go1 stays active for wait seconds, then go2
 * for on seconds, and the cycle repeats. The shared first flag and counter track which phase is
 * running, and SwitchMode keeps exactly one of the two active. Optional random flicker hides the
 * visible object on some frames.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Reflection.Emit;

public class GOWaitBlink : MonoBehaviour
{

    public float wait;
    public float on;

    private float counter = 0f;
    public GameObject go1, go2;
    private bool first = true;
    public bool randomFlicker = false;
    public float flickerProbOutOfTen = 5f;

    // Use this for initialization
    void Start()
    {
        first = true;

        if (go1 != null)
            go1.SetActive(first);

        if (go2 != null)
            go2.SetActive(!first);
    }

    void SwitchMode()
    {
        first = !first;

        if (go1 != null)
            go1.SetActive(first);

        if (go2 != null)
            go2.SetActive(!first);
    }

    void Update()
    {
        counter += Time.deltaTime;

        if (first)
        {
            if (counter >= wait) SwitchMode();
        }
        else
        {
            // The counter is not reset at the first switch, so go2 stays up for on seconds, e.g.
            // wait 2 and on 1 give go1 two seconds and go2 one second.
            if (counter >= (on + wait)) { counter = 0f; SwitchMode(); }
        }

        if (randomFlicker)
        {
            if (first)
            {
                // Re-enable the current object each frame so a flicker lasts one frame only.
                if (go1 != null && go1.activeSelf == false) go1.SetActive(true);
            }
            else
            {
                if (go2 != null && go2.activeSelf == false) go2.SetActive(true);
            }

            // With the inclusive range 0 to 10.1, a value of 5 hides the object on about 49.5% of
            // frames.
            if (UnityEngine.Random.Range(0f, 10.1f) <= flickerProbOutOfTen)
            {
                if (first)
                {
                    if (go1 != null) go1.SetActive(false);
                }
                else
                {
                    if (go2 != null) go2.SetActive(false);
                }
            }    
        }
    }
}
