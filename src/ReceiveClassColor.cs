/*
 * Component with empty Start and Update, so it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReceiveClassColor : MonoBehaviour
{
    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
}
