// Stand-in for Easy WiFi Controller's client button (EasyWiFi.ClientControls): holds the pressed state it is given.
using UnityEngine;

namespace EasyWiFi.ClientControls
{
	public class MyButtonClientController : MonoBehaviour
	{
		public bool pressed;

		public void SetWifiButton(bool isPressed) { pressed = isPressed; }
	}
}
