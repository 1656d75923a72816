using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The XP tab: one element per level that unlocks a feature, under this object. Each element gets
/// its line by "SetText" (ReceiveTextMeshPro); levels not reached yet are greyed.
/// </summary>
public class XPElementSpawner : MonoBehaviour
{
	public GameObject elementPrefab;

	private List<GameObject> elements = new List<GameObject>();

	private static XPElementSpawner _instance;
	public static XPElementSpawner Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(XPElementSpawner)) as XPElementSpawner;
			}
			return _instance;
		}
	}

	public void RefreshAll()
	{
		List<string> order = XPLevelManager.Instance.unlockOrder;
		while (elements.Count < order.Count) {
			GameObject element = Instantiate(elementPrefab);
			element.transform.SetParent(transform, false);
			elements.Add(element);
		}
		for (int level = 0; level < order.Count; level++) {
			string line = TranslationManager.GetUITranslation("generic_level") + " " + level + ": " + TranslationManager.GetUITranslation("xpfeature_" + order[level]);
			if (level > XPLevelManager.XPLevel)
				line = "<color=#808080>" + line + "</color>";
			elements[level].SetActive(true);
			elements[level].BroadcastMessage("SetText", line, SendMessageOptions.DontRequireReceiver);
		}
	}
}
