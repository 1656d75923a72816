/*
 * Watches a falling pachinko coin and reports the round's outcome to GUIPachinko once: success
 * when it touches an object named cartCollider, failure when it touches a groundCollider object or
 * sinks to y -2.2 or lower. The triggered flag, cleared by InitPachinko, stops any later contact
 * or height check from reporting again. Collisions and lingering trigger overlaps are routed
 * through OnTriggerEnter, so every contact type goes through one check.
 */
using UnityEngine;

public class PachinkoDropCoin : MonoBehaviour
{
    private bool triggered;

    private Transform trans;

    public Rigidbody rb;

    /// <summary>
    /// Found by a scene search on first access and cached; PinPermanentBounce reaches the coin's
    /// Rigidbody through it.
    /// </summary>
    private static PachinkoDropCoin _instance;

    public static PachinkoDropCoin Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PachinkoDropCoin)) as PachinkoDropCoin;
            }
            return _instance;
        }
    }

    private void Start()
    {
        trans = transform;
        rb = GetComponent<Rigidbody>();
    }

    private void InitPachinko()
    {
        triggered = false;
    }

    private void Update()
    {
        // Below 1.3 this call repeats every frame, whether or not the outcome has been reported.
        if (trans.position.y < 1.3f)
        {
            GUIPachinko.Instance.ForceEndUserFF();
        }
        if (!(trans.position.y <= -2.2))
        {
            return;
        }
        if (triggered)
        {
            return;
        }
        GUIPachinko.Instance.PachinkoDone(false);
        triggered = true;
    }

    private void OnTriggerStay(Collider col)
    {
        if (triggered)
        {
            return;
        }
        OnTriggerEnter(col);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (!triggered)
        {
            if (col.gameObject.name == "cartCollider")
            {
                rb.velocity *= 0.5f;
                triggered = true;
                GUIPachinko.Instance.PachinkoDone(true);
            }
            if (col.gameObject.name.Contains("groundCollider"))
            {
                triggered = true;
                GUIPachinko.Instance.PachinkoDone(false);
            }
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        OnTriggerEnter(col.collider);
    }
}
