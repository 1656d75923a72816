/*
 * Tints its renderer's material black at start and lets SetText change the attached TextMesh,
 * which starts blank.
 */
using UnityEngine;

public class BlackText : MonoBehaviour {

	TextMesh textMesh;
	void Start () {
		GetComponent<Renderer>().material.color=Color.black;
		textMesh=gameObject.GetComponent<TextMesh>();

		SetText(string.Empty);
	}

	public void SetText(string txt) {
		textMesh.text=txt;
	}

}
