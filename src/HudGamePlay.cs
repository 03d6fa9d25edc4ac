using UnityEngine;
using System.Collections;
using System.IO;



/// <summary>
/// Mission flight HUD: leaving saves results, and sharing attaches a screenshot.
/// </summary>
public class HudGamePlay : HudCanvas {
    public void OnBackClick() {
        global.Ads.HideBottomBanner();
		// Hide the banner before the interstitial so they do not overlap.
		global.Ads.ShowInterstitial(0.5f);
		// Results are saved before the scene change, which would destroy the results object.
		GameObject.Find("Ui/Results").GetComponent<FlightResultsMoonMission>().SaveToUserData(false);
		global.LoadLevel("RocketUpgrade");
	}



	protected override void OnHardwareBackPressed() {
		if (BackButtonVisible) {
			OnBackClick();
		} else {
			base.OnHardwareBackPressed();
		}
	}

	public void OnTweetClick() {
		global.Analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Button Pressed")
			.SetEventAction("Share (Mission)"));

		// The screenshot is written asynchronously, later in the frame, to the persistent data
		// path: the old one is removed and the share waits for the new file.
		string path = Path.Combine(Application.persistentDataPath, "RocketCraze3D.png");
		File.Delete(path);
		Application.CaptureScreenshot("RocketCraze3D.png");
		StartCoroutine(ShareWhenWritten(path));
	}

	private IEnumerator ShareWhenWritten(string path) {
		while (!File.Exists(path)) {
			yield return null;
		}
		global.Utils.ShareImage("Play ROCKET CRAZE 3D",
			string.Format("Download and play ROCKET CRAZE 3D from #sollerex at: {0}", Global.StoreLink),
			path, "png");
	}
}
