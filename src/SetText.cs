/*
 * Sets the text of the TextMesh on this GameObject, looking the component up on each call.
 */
using UnityEngine;

public class SetText : MonoBehaviour
{
    public void SetMyText(string myText)
    {
        gameObject.GetComponent<TextMesh>().text = myText;
    }
}
