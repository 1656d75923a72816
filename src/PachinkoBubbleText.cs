/*
 * Copies GUIPachinko.bubbleText into this object's TextMeshPro whenever it is enabled or
 * PachinkoDone is called.
 */
using UnityEngine;
using TMPro;


public class PachinkoBubbleText : MonoBehaviour
{
	
	private TextMeshPro tm;

	public void PachinkoDone()
	{
		if(tm == null)
		{
			tm = GetComponent<TextMeshPro>();
		}
		
		tm.text = GUIPachinko.bubbleText;
	}
	
    void OnEnable()
    {
		PachinkoDone();
    }
}
