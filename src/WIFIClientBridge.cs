using UnityEngine;
using EasyWiFi.ClientControls;

/// <summary>
/// The phone-as-controller client: holds the Wi-Fi buttons the phone sends to the game
/// (button2 up, button3 down for the swipe controller).
/// </summary>
public class WIFIClientBridge : MonoBehaviour {

	public MyButtonClientController button2;
	public MyButtonClientController button3;

	private static WIFIClientBridge _instance;
	public static WIFIClientBridge Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(WIFIClientBridge)) as WIFIClientBridge;
			}
			return _instance;
		}
	}
}
