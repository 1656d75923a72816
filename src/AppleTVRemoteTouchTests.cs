/*
 * Each frame, logs whether Rewired player 0 holds the "UIHorizontal" and "UIVertical" actions,
 * plus the first touch's position or "No Touches"; both Toggle methods are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class AppleTVRemoteTouchTests : MonoBehaviour 
{
	public Text touchesText;
	public Text dPadText;

	Player rewiredPlayer;
	
	void Start() 
	{
		rewiredPlayer = ReInput.players.GetPlayer(0);
	}

	public void ToggleTouches()
	{
	}

	public void ToggleDPad()
	{
	}

	void Update()
	{
		Debug.Log ("X:" + rewiredPlayer.GetButton ("UIHorizontal") + 
							" Y:" + rewiredPlayer.GetButton("UIVertical"));
		if (Input.touchCount > 0)
		Debug.Log("TouchPos " + Input.GetTouch(0).position);
		else
		Debug.Log ("No Touches");
	}
}
