/*
 * Reports whether the device is a television by asking the current Unity activity for its UI mode
 * manager over the Java bridge and comparing its mode type with Configuration's television
 * constant.
 */
using UnityEngine;

public static class DetectAndroidTV  {

	public static bool IsAndroidTV() {

		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass jcContext  = new AndroidJavaClass("android.content.Context");
		AndroidJavaObject joUiModeService = jcContext.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
		// The service name is read from Context's UI_MODE_SERVICE field and then passed to
		// getSystemService on the activity.
		AndroidJavaObject uiModeManager   = currentActivity.Call<AndroidJavaObject>("getSystemService", joUiModeService);
		int currentModeType = uiModeManager.Call<int>("getCurrentModeType"); 
		AndroidJavaClass jcConfiguration  = new AndroidJavaClass("android.content.res.Configuration");
		int televisionModeType = jcConfiguration.GetStatic<int>("UI_MODE_TYPE_TELEVISION");

		// True only when the reported mode type equals Configuration.UI_MODE_TYPE_TELEVISION;
		// needs a running Android activity.
		return televisionModeType == currentModeType;
	}
}
