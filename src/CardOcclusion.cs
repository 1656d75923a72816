/*
 * Gathers the direct children of this object once in Start. It can switch them all on or off, or
 * broadcast RefreshCard and RefreshRibbon through them. Switching only acts while doNotUse is
 * false. It starts true and nothing here changes it, so SetMode, including the hide call in Start,
 * leaves the children as they are.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardOcclusion : MonoBehaviour
{
	private void Start()
	{
		this.trans = transform;
		this.hider = GuiCardCollection.Instance.hider;
		this.GetGameObjects();
		this.SetMode(false);
		this.cardset = GetComponent<CardSet>();
	}

	private void GetGameObjects()
	{
		this.childs = new List<GameObject>();
		for (int i = 0; i < transform.GetChildCount(); i++)
		{
			this.childs.Add(transform.GetChild(i).gameObject);
		}
	}

	private void SetMode(bool mode)
	{
		if (!this.doNotUse)
		{
			if (!mode)
			{
				foreach (GameObject child in this.childs)
				{
					child.SetActive(false);
				}
				return;
			}
			foreach (GameObject child in this.childs)
			{
				child.SetActive(true);
			}
		}
	}

	public void SetSetVisibility(bool mode)
	{
		this.SetMode(mode);
	}

	public void ForceRefreshCard()
	{
		foreach (GameObject child in this.childs)
		{
			child.BroadcastMessage("RefreshCard", SendMessageOptions.DontRequireReceiver);
			child.BroadcastMessage("RefreshRibbon", SendMessageOptions.DontRequireReceiver);
		}
	}

	private List<GameObject> childs;

	public CardSet cardset;

	private Transform trans;

	private Transform hider;

	private Vector3 startAnchoredPosition;

	private bool doNotUse = true;
}
