/*
 * Every frame moves this object to follow trackingObject. In landscape it copies y and z and keeps
 * its starting x; in portrait it copies x and y, then adds 2 to z and 1 to y. Awake also creates a
 * static copyTrans object under pachinkoMachine.
 */
using UnityEngine;

public class TrackCoin : MonoBehaviour
{
    Vector3 myPosition;
    public Transform trackingObject;
    public Transform pachinkoMachine;
    Transform trans;

    public bool portraitTracking;
    public Vector3 startPos;

    public static GameObject copyTrans;

    void Awake()
    {
        startPos = transform.position;
        trans = transform;
        myPosition = trans.position;

        // copyTrans is static, so each TrackCoin that wakes makes a new object and the field keeps
        // only the last one made.
        copyTrans = new GameObject();
        copyTrans.name = "copyTrans";
        copyTrans.transform.position = startPos;
        copyTrans.transform.parent = pachinkoMachine;
    }

    void InitPachinko()
    {
        // Update runs first so myPosition holds the current tracked values; x is then reset to its
        // start value for copyTrans only.
        Update();
        myPosition.x = startPos.x;
        copyTrans.transform.position = myPosition;
    }

    void Update()
    {
        myPosition.y = trackingObject.position.y;
        myPosition.z = trackingObject.position.z;

        if (ScreenOrientationManager.Instance.isPortrait)
        {
            myPosition.z = trackingObject.position.z + 2;
            myPosition.x = trackingObject.position.x;
            myPosition.y += 1;
        }
        else
        {
            myPosition.x = startPos.x;
        }
        trans.position = myPosition;
    }
}
