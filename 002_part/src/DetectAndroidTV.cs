using UnityEngine;

public static class DetectAndroidTV  {

	public static bool IsAndroidTV() {

		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass jcUiModeManager  = new AndroidJavaClass("android.content.Context");
		AndroidJavaObject joUiModeManager = jcUiModeManager.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
		AndroidJavaObject uiModeManager   = currentActivity.Call<AndroidJavaObject>("getSystemService", joUiModeManager);
		// Despite its name, this holds the device's current mode type, not the television
		// constant.
		int UI_MODE_TYPE_TELEVISION = uiModeManager.Call<int>("getCurrentModeType"); 
		AndroidJavaClass jcConfiguration  = new AndroidJavaClass("android.content.res.Configuration");
		int UI_MODE_TYPE_COMPARE = jcConfiguration.GetStatic<int>("UI_MODE_TYPE_TELEVISION");

		// True only when the reported mode type equals Configuration.UI_MODE_TYPE_TELEVISION;
		// needs a running Android activity.
		return UI_MODE_TYPE_COMPARE == UI_MODE_TYPE_TELEVISION;
	}
}
