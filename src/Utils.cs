using UnityEngine;

/// <summary>
/// Time formatting, and sharing through Android share intents.
/// </summary>
public class Utils {
	/// <summary>
	/// Formats seconds as mm:ss.ff: 83.5 gives 01:23.50.
	/// </summary>
	public static string TimeToString(float seconds) {
		long hundredths = (long) System.Math.Round(seconds * 100.0);
		return string.Format("{0:00}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}



	public void ShareText(string subject, string text) {
		StartActivity(CreateShareIntent("text/plain", subject, text));
	}



	/// <summary>
	/// Shares the image file at path, of the given type (such as "png"), with the text.
	/// </summary>
	public void ShareImage(string subject, string text, string path, string type) {
		AndroidJavaObject intent = CreateShareIntent("image/" + type, subject, text);
		AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", "file://" + path);
		intent.Call<AndroidJavaObject>("putExtra", new AndroidJavaClass("android.content.Intent").GetStatic<string>("EXTRA_STREAM"), uri);
		StartActivity(intent);
	}



	private static AndroidJavaObject CreateShareIntent(string mimeType, string subject, string text) {
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
		intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intent.Call<AndroidJavaObject>("setType", mimeType);
		intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
		return intent;
	}



	private static void StartActivity(AndroidJavaObject intent) {
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("startActivity", intent);
	}
}
