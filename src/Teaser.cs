using UnityEngine;
using System;

/// <summary>
/// One offer card of the TeaserContainer. idx is its slot; a tap on the card runs the callback
/// the container gave it.
/// </summary>
public class Teaser : MonoBehaviour
{
	public int idx;

	private Action callback;

	public void Initialize(Action callback)
	{
		this.callback = callback;
	}

	/// <summary>
	/// The card's button handler.
	/// </summary>
	public void OnClick()
	{
		callback();
	}
}
