/*
 * Drives a pachinko bumper that, on each enable, shows a plain pin or, once the bumperBombs
 * feature is unlocked, a bomb with a one-in-eight chance. Plain pins replay a DOTween bounce on
 * collision, while ExplodeMe hides both visuals, pushes the drop coin with an explosion force,
 * spawns an explosion effect and plays a sound at most once per enable.
 */
using UnityEngine;
using DG.Tweening;

public class PinPermanentBounce : MonoBehaviour
{
    public DOTweenAnimation dotAni;

    private Vector3 startScale;

    private bool isBomb;

    public GameObject bomb;

    public GameObject pin;

    private bool hasExploded;

    private Transform transGo;

    private void Awake()
    {
        startScale = dotAni.transform.localScale;
        isBomb = false;
    }

    public void ExplodeMe()
    {
        if (hasExploded)
        {
            return;
        }
        hasExploded = true;
        bomb.SetActive(false);
        pin.SetActive(false);
        PachinkoDropCoin.Instance.rb.AddExplosionForce(850f, transform.position, 10f);
        transGo = Instantiate(PoolHelper.Instance.bombExplosionPachinko.gameObject.transform);
        transGo.position = bomb.transform.position;
        SoundManager.Instance.BeatPlay("shot!", 0f, Random.Range(0.2f, 0.6f));
    }

    private void OnEnable()
    {
        hasExploded = false;
        dotAni.gameObject.isStatic = true;
        if (!XPLevelManager.Instance.FeatureUnlocked("bumperBombs"))
        {
            bomb.SetActive(false);
            pin.SetActive(true);

        }
        else
        {
            // Range(0, 8) returns 0 to 7, so only 0, one value in eight, makes a bomb.
            if (Random.Range(0, 8) == 0)
            {
                isBomb = true;
                bomb.SetActive(true);
                pin.SetActive(false);
            }
            else
            {
                isBomb = false;
                bomb.SetActive(false);
                pin.SetActive(true);
            }
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (isBomb)
        {
            return;
        }
        dotAni.gameObject.isStatic = false;
        // Restoring the saved scale first means a hit during a running bounce starts again from
        // the original size.
        dotAni.transform.localScale = startScale;
        dotAni.DORestart(false);
    }
}
