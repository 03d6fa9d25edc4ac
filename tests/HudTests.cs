using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest {
	public class PointerCounter : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
		public int downs, ups;
		public void OnPointerDown(PointerEventData eventData) { ++downs; }
		public void OnPointerUp(PointerEventData eventData) { ++ups; }
	}

	private static Vector3 Needle(HudGamePlay hud, string meter) {
		return hud.transform.FindChild("Bottom/Meter/" + meter + "/Needle").localRotation * Vector3.up;
	}

	[Fact]
	public void Meters_ShowValuesDefaultsAndVisibility() {
		HudGamePlay hud = Flight();
		Transform t = hud.transform;
		Assert.Equal(new Vector3(1, 0, 0), Needle(hud, "Fuel"));
		Assert.False(Shown(t, "Bottom/SelfDestruct") || Shown(t, "Back") || Shown(t, "Tweet"));

		hud.Health = 80;
		hud.Ammo = 12.9f;
		hud.Distance = 42;
		hud.Speed = 50;
		Assert.Equal(80, t.FindChild("Bottom/Health").GetComponent<Slider>().value);
		Assert.Equal("12", Text(t, "Bottom/Ammo/Text"));
		Assert.Equal("000042", Text(t, "Bottom/Meter/Speed/Distance"));
		Assert.Equal(Vector3.up, Needle(hud, "Speed"));

		hud.TweetButtonVisible = true;
		hud.SpeedVisible = hud.FuelVisible = hud.NitroVisible = hud.HealthVisible = hud.AmmoVisible = false;
		Assert.True(Shown(t, "Tweet"));
		Assert.DoesNotContain(new[] { "Meter/Speed", "Meter/Fuel", "Meter/Nitro", "Health", "Ammo" }, p => Shown(t, "Bottom/" + p));
	}

	[Fact]
	public void Meters_OnAndroidTvEnlargeCanvasAndKeepTweetHidden() {
		AndroidDevice.isTelevision = true;
		HudGamePlay hud = Flight();
		Assert.Equal(560, hud.GetComponent<CanvasScaler>().referenceResolution.x, 1);
		hud.TweetButtonVisible = true;
		Assert.False(Shown(hud.transform, "Tweet"));
	}

	[Fact]
	public void Pause_EscapePausesAtLateUpdateAndResumeRestoresFocus() {
		HudGamePlay hud = Flight();
		Transform t = hud.transform;
		hud.SelfDestructVisible = true;
		Input.PressKey(KeyCode.Escape);
		Scenes.Run(1);

		Assert.True(hud.Paused);
		Assert.True(Camera.main.GetComponent<CameraController>().Paused);
		Assert.True(Shown(t, "Pause/Text") && Shown(t, "Pause/Resume"));
		Assert.False(Shown(t, "Bottom"));
		Assert.Equal("Resume", Selected.name);
		Assert.True(Global.Ads.IsBannerVisible);

		hud.OnResumeClick();
		Assert.False(hud.Paused || Camera.main.GetComponent<CameraController>().Paused || Shown(t, "Pause/Text"));
		Assert.True(Shown(t, "Bottom"));
		Assert.Equal("SelfDestruct", Selected.name);
		Assert.False(Global.Ads.IsBannerVisible);
	}

	[Fact]
	public void Pause_OnLosingFocusKeepsABannerThatWasUp() {
		HudGamePlay hud = Flight();
		Global.Ads.ShowBottomBanner();
		Host.ApplicationPause(true);
		Assert.False(hud.Paused);
		Scenes.Run(1);
		Assert.True(hud.Paused);
		Host.ApplicationPause(false);
		Assert.False(hud.Paused);
		Assert.True(Global.Ads.IsBannerVisible);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SelfDestruct_ExplodesRocketAndReportsAchievementWhenSignedIn(bool signedIn) {
		Local.Service.signInFails = !signedIn;
		HudGamePlay hud = Flight();
		hud.OnSelfDestructClick();
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal(signedIn, Local.Service.IsCompleted(Soc.AchievementSelfDestrucion));
		Assert.Equal(signedIn, Global.Social.IsAchievementCompleted(Soc.AchievementSelfDestrucion));
	}

	[Fact]
	public void Leave_EscapeWithBackShownSavesResultsAndLoadsUpgrade() {
		HudGamePlay hud = Flight();
		Global.Ads.ShowBottomBanner();
		hud.BackButtonVisible = true;
		Input.PressKey(KeyCode.Escape);
		Scenes.Run(1);

		Assert.False(Global.Ads.IsBannerVisible);
		Assert.Equal(1, Global.Ads.interstitialsShown);
		Assert.Equal(2, Global.UserData.LaunchNumber);
		Assert.Equal("RocketUpgrade", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Ui/Hud"));
	}

	[Fact]
	public void Share_LogsEventCapturesScreenshotAndSharesIt() {
		foreach (string file in Directory.GetFiles(Application.persistentDataPath)) {
			File.Delete(file);
		}
		Flight().OnTweetClick();
		Assert.Empty(AndroidDevice.startedActivities);
		Scenes.Run(2);

		Assert.Equal("Share (Mission)", Global.Analytics.events.Last().GetEventAction());
		AndroidJavaObject intent = AndroidDevice.startedActivities.Single();
		Assert.Equal("android.intent.action.SEND", intent.action);
		Assert.Equal("image/png", intent.type);
		Assert.Contains(Global.StoreLink, (string) intent.extras["android.intent.extra.TEXT"]);
		string uri = (string) ((AndroidJavaObject) intent.extras["android.intent.extra.STREAM"]).value;
		Assert.True(File.Exists(uri.Substring("file://".Length)));
	}

	[Theory]
	[InlineData("MainMenu", "HudMainMenu", "Main/Survival")]
	[InlineData(Scenes.Flight, "Ui/Hud", "Back")]
	[InlineData(Scenes.MoonLanding, "HudMoonLanding", "Back")]
	public void Controller_SelectionSetsSelectedFlagAndClicks(string level, string root, string button) {
		GameObject go = Load(level, root).FindChild(button).gameObject;
		Scenes.Run(1);
		AudioSource sfx = Global.GetComponent<AudioSource>();
		int sounds = sfx.played.Count;

		EventSystem.current.SetSelectedGameObject(go);
		Scenes.Run(1);
		Assert.True(go.GetComponent<Animator>().GetBool("Selected"));
		Assert.Equal(new[] { "Click" }, sfx.played.Skip(sounds));
		Assert.Same(go.transform, go.transform.parent.GetChild(go.transform.parent.childCount - 1));

		EventSystem.current.SetSelectedGameObject(null);
		Scenes.Run(1);
		Assert.False(go.GetComponent<Animator>().GetBool("Selected"));
	}

	[Fact]
	public void Controller_SubmitHeldPressesEachFrameAndReleasesOnce() {
		HudGamePlay hud = Flight();
		hud.BackButtonVisible = true;
		PointerCounter counter = Selected.AddComponent<PointerCounter>();
		Input.SetButton("Submit", true);
		Scenes.Run(3);
		Assert.Equal(3, counter.downs);
		Assert.Equal(0, counter.ups);
		Input.SetButton("Submit", false);
		Scenes.Run(2);
		Assert.Equal(1, counter.ups);
	}
}
