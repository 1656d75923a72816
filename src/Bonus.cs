/*
 * Spins slowly until an object tagged Player collides with it, then freezes its physics, grows ten
 * percent and spins faster each frame, and destroys itself once its x scale exceeds 5.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {

    private bool beenHit;
    private Rigidbody rb;

	// Use this for initialization
	void Start ()
    {
        rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {

        if (beenHit)
        {
            Vector3 scale = transform.localScale;
            transform.localScale = scale * 1.1f;
            transform.Rotate(0, 20, 0);
            if (scale.x > 5)
            {
                Kill();
            }
        }
        else
            transform.Rotate(0, 2, 0);
    }

    void OnCollisionEnter(Collision col)
    {
        Debug.Log("COLL");
        if(col.gameObject.CompareTag("Player") && !beenHit)
        {
            beenHit = true;
            // Kinematic keeps physics from pushing it while it grows.
            rb.isKinematic = true;
        }
    }

    void Kill()
    {
        Destroy(gameObject);
    }
}
