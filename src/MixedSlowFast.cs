/*
 * Waits four fixed steps, then destroys itself; from one wave before SPAWNER_SLOWMINWAVE on, it
 * first shows a slow-and-fast warning and broadcasts SetMixedSlowMode to everything under
 * Persistence.SPAWNATTACH.
 */
using UnityEngine;

public class MixedSlowFast : MonoBehaviour {

    int waitCount = 0;

    private void StartMixedSlowMode()
    {
        if(Control.wave>=(GameSettings.SPAWNER_SLOWMINWAVE-1))     
        {
            Debug.Log("DOING  StartMixedSlowMode####################");

            GameObject.Find("SLOWWAVE").BroadcastMessage("SetText", "WARNING \n SLOW AND FAST");
            GameObject.Find("SLOWWAVE").BroadcastMessage("SetFunction", "HideText");
            GameObject.Find("SLOWWAVE").BroadcastMessage("SetWait", 2f);

            Persistence.SPAWNATTACH.BroadcastMessage("SetMixedSlowMode", GRND.NSR(1,3), SendMessageOptions.DontRequireReceiver);
        }
    }

    void FixedUpdate()
    {
        // waitCount is 3 on the fourth FixedUpdate, since it starts at 0 and the increment comes
        // after this check.
        if(waitCount==3)
        {
            StartMixedSlowMode();
            Debug.Log("DESTROY HERE WHAT ABOUT POOLING IS THIS HAPPENING?");
            Destroy(gameObject);
        }
        waitCount++;
    }
}
