using UnityEngine;

public class UpdateEyeSystem : MonoBehaviour
{
    public EyeColor eyeCol;

    // Update is called once per frame
    void Update()
    {
        // Blinking is driven each frame from here, so eyeCol must be assigned.
        eyeCol.BlinkUpdate();
    }
}
