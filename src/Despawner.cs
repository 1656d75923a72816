using UnityEngine;
using PathologicalGames;
using TMPro;

public class Despawner : MonoBehaviour {

	TextMeshProUGUI tm;			//for testing need text to say something
	private float counter = 0f;
    public string whichPool = "Canvas";
    private float lifetime = 2f;

	/// <summary>
	/// Pooled instances are reused, so the timer restarts on every spawn rather than once at
	/// creation.
	/// </summary>
	void OnSpawned()
	{
		counter = 0f;
	}

	// Update is called once per frame
	void Update () {
		counter += Time.deltaTime;
        if(counter>=lifetime)
        {
            TriggerDespawn();
        }
	}

    public void TriggerDespawn()
    {
        // Despawns only while the pool still holds this as live, so a second call does nothing.
        if (PoolManager.Pools[whichPool].IsSpawned(transform))
        {
            PoolManager.Pools[whichPool].Despawn(transform);
        }
    }

}
