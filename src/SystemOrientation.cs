using UnityEngine;

/// <summary>
/// The kind of device the game runs on, read once from the platform.
/// </summary>
public static class SystemOrientation {

	public enum RealDevice { mobilePhone, desktop, appleTV, androidTV, fireTV };

	public static RealDevice REALDEVICE = DetectDevice();

	static RealDevice DetectDevice()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.tvOS:
			return RealDevice.appleTV;
		case RuntimePlatform.IPhonePlayer:
			return RealDevice.mobilePhone;
		case RuntimePlatform.Android:
			// Fire TV models are named "AFT..." ("Amazon AFTS" and the like).
			if(SystemInfo.deviceModel.Contains("AFT")) return RealDevice.fireTV;
			if(DetectAndroidTV.IsAndroidTV()) return RealDevice.androidTV;
			return RealDevice.mobilePhone;
		default:
			return RealDevice.desktop;
		}
	}
}
