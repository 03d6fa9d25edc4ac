using UnityEngine;

public class UnityHelper : MonoBehaviour {

	
    public static string GetUniqueDeviceId()
    {
        try
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject contentResolver = currentActivity.Call <AndroidJavaObject>("getContentResolver");
            AndroidJavaClass secureSettings = new AndroidJavaClass("android.provider.Settings$Secure");
            return secureSettings.CallStatic<string>("getString", contentResolver, "android_id");
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
            return null;
        }
    }

	public static int GetPlatformId()
	{
		int platformId = 1;
		#if UNITY_IPHONE
			platformId = 2;
		#endif
		return platformId;
	}

	public static Vector3 RotateAroundPivot(Vector3 point, Vector3 pivot, Quaternion angle)
    {
		return angle * (point - pivot) + pivot;
    }

	/// <summary>
	/// Checks if device is Android TV
	/// </summary>
	public static bool IsAndroidTV
	{
		get{
			AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			AndroidJavaClass context = new AndroidJavaClass("android.content.Context");
			AndroidJavaObject UI_MODE_SERVICE = context.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
			AndroidJavaObject uiModeManager = currentActivity.Call<AndroidJavaObject>("getSystemService", UI_MODE_SERVICE);
			int modeType = uiModeManager.Call<int>("getCurrentModeType");

			AndroidJavaClass config = new AndroidJavaClass("android.content.res.Configuration");
			int modeTelevision = config.GetStatic<int>("UI_MODE_TYPE_TELEVISION");

			return modeTelevision == modeType;
		}
	}
}
