using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {
	private static bool Screen(Transform menu, string state) {
		return menu.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
	}

	[Fact]
	public void Progress_ShowsLaunchThenLandingAndSurvivalRecord() {
		UserData data = new UserData();
		data.LaunchNumber = 3;
		data.SurvivalRecord = 83.5f;
		Transform menu = Menu();
		Assert.Equal("Launch 3", Text(menu, "Main/Mission/Launch"));
		Assert.Equal("01:23.50", Text(menu, "Main/Survival/Record"));

		Load(Scenes.Flight, "Ui/Results").GetComponent<FlightResultsMoonMission>().SaveToUserData(true);
		Assert.Equal("Landed at 3 launch", Text(Menu(), "Main/Mission/Launch"));
	}

	[Theory]
	[InlineData("Mission", "RocketUpgrade")]
	[InlineData("Survival", "Survival")]
	public void StartMode_LoadsItsLevelAndLogsIt(string mode, string level) {
		Menu().SendMessage("OnClick" + mode, null, SendMessageOptions.RequireReceiver);
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Equal(mode, Global.Analytics.events.Last().GetEventAction());
	}

	[Fact]
	public void Screens_MoveWithFocusAndEscapeStepsBackThenQuits() {
		Transform menu = Menu();
		HudMainMenu hud = menu.GetComponent<HudMainMenu>();
		hud.OnClickSettings();
		Scenes.Run(1);
		Assert.True(Screen(menu, "HudMM_Settings"));
		Assert.Equal("Back", Selected.name);
		hud.OnClickCredits();
		Scenes.Run(1);
		Assert.True(Screen(menu, "HudMM_Credits"));

		hud.OnClickBack();
		Assert.Same(menu.FindChild("Settings/Credits").gameObject, Selected);
		Scenes.Run(1);
		Assert.True(Screen(menu, "HudMM_Settings"));
		Input.PressKey(KeyCode.Escape);
		Scenes.Run(1);
		Assert.True(Screen(menu, "HudMM_Main"));
		Assert.Same(menu.FindChild("Main/Settings").gameObject, Selected);
		Assert.False(Application.quitRequested);

		Input.PressKey(KeyCode.Escape);
		Scenes.Run(1);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void Settings_TogglesAreShownAndKeptAndDataClears() {
		HudMainMenu hud = Menu().GetComponent<HudMainMenu>();
		hud.OnClickSfx();
		hud.OnClickMusic();
		hud.OnClickInput();
		Transform menu = Menu();
		Assert.Equal("SFX OFF", Text(menu, "Settings/Sfx"));
		Assert.Equal("MUSIC OFF", Text(menu, "Settings/Music"));
		Assert.Equal("INPUT\nJOYSTICK", Text(menu, "Settings/Input"));

		Global.UserData.LaunchNumber = 5;
		menu.GetComponent<HudMainMenu>().OnClearData();
		Assert.Equal(1, Global.UserData.LaunchNumber);
		Assert.True(Global.AudioMgr.EnableSound);
	}

	[Fact]
	public void Settings_OnAndroidTvInputStaysAndBottomIsHidden() {
		AndroidDevice.isTelevision = true;
		Transform menu = Menu();
		menu.GetComponent<HudMainMenu>().OnClickInput();
		Assert.Equal("INPUT\nTILT", Text(menu, "Settings/Input"));
		Assert.Equal(UserData.EnumInputType.Accelerometer, Global.UserData.InputType);
		Assert.False(Shown(menu, "Bottom"));
	}

	[Fact]
	public void Links_OpenTheAddressesAndShareText() {
		HudMainMenu hud = Menu().GetComponent<HudMainMenu>();
		foreach (string link in new[] { "Sollerex", "Facebook", "GooglePlay", "GooglePlayStore", "ITunesStore", "Share" }) {
			hud.SendMessage("OnClick" + link, null, SendMessageOptions.RequireReceiver);
		}
		Assert.Equal(5, Application.openedURLs.Count);
		Assert.Contains("facebook.com", Application.openedURLs[1]);
		Assert.Equal(new[] { Global.GooglePlayStoreLink, Global.ITunesStoreLink }, Application.openedURLs.Skip(3));
		Assert.Equal(6, Global.Analytics.events.Count);

		AndroidJavaObject intent = AndroidDevice.startedActivities.Single();
		Assert.Equal("text/plain", intent.type);
		Assert.Contains(Global.StoreLink, (string) intent.extras["android.intent.extra.TEXT"]);
	}

	[Fact]
	public void GoogleGames_SignsInWhenSignedOutThenShowsLeaderboard() {
		Local.Service.signInFails = true;
		HudMainMenu hud = Menu().GetComponent<HudMainMenu>();
		Assert.False(Global.Social.IsAuthenticated);
		Local.Service.signInFails = false;
		hud.OnClickGoogleGames();
		Assert.True(Global.Social.IsAuthenticated);
		Assert.Empty(Local.Service.shown);

		hud.OnClickGoogleGames();
		Assert.Equal("leaderboard " + Soc.LeaderboardSurvival, Local.Service.shown.Single());
		Transform menu = Menu();
		Assert.Equal("SCORES", Text(menu, "Main/GoogleGames/Text"));
		Assert.Equal("Textures/UI/HudScores", menu.FindChild("Main/GoogleGames/Image").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void MoonLanding_BackLoadsMainMenu() {
		Load(Scenes.MoonLanding, "HudMoonLanding").GetComponent<HudMoonLanding>().OnClickBack();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("HudMainMenu"));
	}
}
