/*
 * DoBounce, sent by PachinkoPin through BroadcastMessage, restarts the attached DOTween animation;
 * BounceDone deactivates this object.
 */
using UnityEngine;
using DG.Tweening;

public class PachinkoCoinVisualBounce : MonoBehaviour
{
    DOTweenAnimation dotAni;

    void Awake()
    {
        dotAni = GetComponent<DOTweenAnimation>();
    }

    void DoBounce()
    {        
        dotAni.DORestart();
    }

    public void BounceDone()
    {
        gameObject.SetActive(false);   
    }
}
