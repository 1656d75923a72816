/*
 * Shows PachinkoPin.score as UI text by polling it each frame; on any change it rewrites the text,
 * restores the scale captured in Awake and restarts the attached DOTween animation. Enabling
 * resets the displayed value to 0.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class PachinkoCoinCounter : MonoBehaviour
{
    Vector3 startScale;

    int pachinkoScore = 0;

    TextMeshProUGUI tm;
    DOTweenAnimation DTAni;

    void Awake()
    {
        startScale = transform.localScale;
        tm = GetComponent<TextMeshProUGUI>();
        DTAni = GetComponent<DOTweenAnimation>();
    }

    void OnEnable()
    {
        InitPachinko();
    }

    public void InitPachinko()
    {
        pachinkoScore = 0;
        tm.text = pachinkoScore.ToString();
    }

    void Update()
    {
        if (pachinkoScore != PachinkoPin.score)
        {
            pachinkoScore = PachinkoPin.score;
            tm.text = pachinkoScore.ToString();

            transform.localScale = startScale;
            DTAni.DORestart();
        }
    }
}
