/*
 * Runs the main menu HUD: Start fills the launch and survival record labels from user data,
 * focuses the Mission button and syncs the settings labels with the current state. Update mirrors
 * the event-system selection into an Animator Selected flag and plays a click sound. Click
 * handlers log analytics events, then load scenes, open pages or share text, and Settings, Credits
 * and Back move between panels through Animator triggers and set focus in the panel they lead to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class HudMainMenu : HudBase {
	// Private variables.
	private Global global;
	private GameObject selected;



    void Start() {
		base.Start();

        // Find variables.
        global = GameObject.Find("/Global").GetComponent<Global>();
		
		// Update launch number.
		Text launchNumberTxt = transform.FindChild("Main/Mission/Launch").GetComponent<Text>();
        // A MoonReachedAt of zero is treated as not yet reached, so the current launch number is
        // shown instead.
        if (global.UserData.MoonReachedAt != 0) {
            launchNumberTxt.text = string.Format("Landed at {0} launch", global.UserData.MoonReachedAt);
        } else {
            launchNumberTxt.text = string.Format("Launch {0}", global.UserData.LaunchNumber);
        }
		
		// Survival record.
		Text recordText = transform.FindChild("Main/Survival/Record").GetComponent<Text>();
		recordText.text = Utils.TimeToString(global.UserData.SurvivalRecord);

        // Seeding selected with the current focus before moving focus to Mission means the next
        // Update sees a change, so Mission gets its Selected flag and a click plays.
        selected = EventSystem.current.currentSelectedGameObject;
		EventSystem.current.SetSelectedGameObject(transform.FindChild("Main/Mission").gameObject);

		// Update sound and music button states.
		RefreshSfxButton();
		// Along with the neighbouring refresh calls, sets each settings label from the saved state
		// before any toggle happens.
		RefreshMusicButton();
		RefreshInputButton();
		RefreshSocialButton();

		// Android TV with switching has no back or close button.
		if (UnityHelper.IsAndroidTV) {
			transform.FindChild("Bottom").gameObject.SetActive(false);
		}
	}



	void Update () {
		base.Update();

		// Play click sound only when the button is changed. Update animation button selected status.
		if(selected != EventSystem.current.currentSelectedGameObject) {
			// Reset selected status.
			if(selected != null && selected.GetComponent<Animator>() != null) {
				selected.GetComponent<Animator>().SetBool("Selected", false);
			}
			
			// Set selected status.
			selected = EventSystem.current.currentSelectedGameObject;
			if(selected != null && selected.GetComponent<Animator>() != null) {
				selected.GetComponent<Animator>().SetBool("Selected", true);
				// Placing it last among its siblings draws it above the neighbouring buttons.
				selected.GetComponent<RectTransform>().SetAsLastSibling();
				global.AudioMgr.PlaySound("Click");
			}
		}
	}



	/// <summary>
	/// Each click handler logs a Button Pressed analytics event first, so the event is logged
	/// before the scene load, page opening or share that follows.
	/// </summary>
	public void OnClickMission() {
		global.Analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Button Pressed")
			.SetEventAction("Mission"));
		GameObject.Find("Global").GetComponent<Global>().LoadLevel("RocketUpgrade");
	}


	public void OnClickSurvival() {
		global.Analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Button Pressed")
			.SetEventAction("Survival"));
		GameObject.Find("Global").GetComponent<Global>().LoadLevel("Survival");
	}



	public void OnClickSollerex() {
		global.Analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Button Pressed")
			.SetEventAction("Sollerex"));
        Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789");
    }



    public void OnClickFacebook() {
		global.Analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Button Pressed")
			.SetEventAction("Facebook"));
        Application.OpenURL("http://www.facebook.com/Sollerex");
    }

    public void OnClickGooglePlay() {
		global.Analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Button Pressed")
			.SetEventAction("Google Plus"));
        Application.OpenURL("http://plus.google.com/100000000000000000000");
    }

	public void OnClickShare() {
		global.Analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Button Pressed")
			.SetEventAction("Share"));
		// Shares text through the platform share helper, with the store link taken from Global.
		global.Utils.ShareText("Rocket Craze 3D - Available on Google Play Store",
			string.Format("Rocket Craze 3D: Download the best #android #rocket #game at {0} @Sollerex", Global.StoreLink));
	}

	public void OnClickSettings() {
		// Triggers the panel transition, then focuses Back so controller navigation starts there.
		this.GetComponent<Animator>().SetTrigger("Settings");
		EventSystem.current.SetSelectedGameObject(transform.FindChild("Back").gameObject);
	}



	public void OnClickGoogleGames() {
		if (global.Social.IsAuthenticated) {
			// Shows the leaderboard once signed in; otherwise it only starts sign-in.
			global.Social.ShowLeaderboard(Soc.LeaderboardSurvival);
		} else {
			global.Social.Init();
		}
	}



	public void OnClickSfx() {
		// Toggles the setting, then refreshes the label so the text matches the stored value.
		global.AudioMgr.EnableSound = !global.AudioMgr.EnableSound;
		RefreshSfxButton();
	}



	private void RefreshSfxButton() {
        transform.FindChild("Settings/Sfx").GetComponent<Text>().text = string.Format("SFX {0}",
            global.AudioMgr.EnableSound ? "ON" : "OFF");
	}



	public void OnClickMusic() {
		global.AudioMgr.EnableMusic = !global.AudioMgr.EnableMusic;
		RefreshMusicButton();
	}



	private void RefreshMusicButton() {
        transform.FindChild("Settings/Music").GetComponent<Text>().text = string.Format("MUSIC {0}",
            global.AudioMgr.EnableMusic ? "ON" : "OFF");
	}



	public void OnClickInput() {
		// Disable button press for Android TV.
		if (UnityHelper.IsAndroidTV)
			return;
        
            
		// Swaps between the two input types; any other value is left unchanged, and the label
		// keeps its text.
		if (global.UserData.InputType == UserData.EnumInputType.Accelerometer) {
			global.UserData.InputType = UserData.EnumInputType.Joystick;
		} else if (global.UserData.InputType == UserData.EnumInputType.Joystick) {
			global.UserData.InputType = UserData.EnumInputType.Accelerometer;
		}
		RefreshInputButton();
	}



	private void RefreshInputButton() {
		if (global.UserData.InputType == UserData.EnumInputType.Accelerometer) {
			transform.FindChild("Settings/Input").GetComponent<Text>().text = "INPUT\nTILT";
		} else if (global.UserData.InputType == UserData.EnumInputType.Joystick) {
			transform.FindChild("Settings/Input").GetComponent<Text>().text = "INPUT\nJOYSTICK";
		}
	}



	public void OnClickCredits() {
		this.GetComponent<Animator>().SetTrigger("Credits");
		EventSystem.current.SetSelectedGameObject(transform.FindChild("Back").gameObject);
	}


    public void OnClickBack() {
        this.GetComponent<Animator>().SetTrigger("Back");

		// The state is read right after SetTrigger, before the Animator has moved, so it reports
		// the panel being left: leaving Settings focuses the main Settings button, and leaving
		// Credits focuses the Credits entry in Settings.
		if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("HudMM_Settings")) {
			EventSystem.current.SetSelectedGameObject(transform.FindChild("Main/Settings").gameObject);
		}

		// In Settings -> Credits.
		if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("HudMM_Credits")) {
			EventSystem.current.SetSelectedGameObject(transform.FindChild("Settings/Credits").gameObject);
		}
    }



    public void OnClickQuitGame() {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }



    public void OnClearData() {
        global.UserData.Clear();
    }



	/**
	 * Handles when hardware back button is pressed. Go back to main menu when necessary.
	 */
	public void BackHwButtonPressed() {
		// From the main panel the back button quits; from any other panel it goes back one step
		// through OnClickBack.
		if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("HudMM_Main")) {
			OnClickQuitGame();
		} else {
			OnClickBack();
		}
	}

	/// <summary>
	/// Switches to the scores look only when signed in; when signed out the button keeps whatever
	/// the prefab shows.
	/// </summary>
	public void RefreshSocialButton() {
		if (global.Social.IsAuthenticated) {
			transform.FindChild("Main/GoogleGames/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/UI/HudScores");
			transform.FindChild("Main/GoogleGames/Text").GetComponent<Text>().text = "SCORES";
		}
	}

	public void OnClickGooglePlayStore() {
		global.Analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Button Pressed")
			.SetEventAction("Google Play Store"));
		Application.OpenURL(Global.GooglePlayStoreLink);
	}

	public void OnClickITunesStore() {
		global.Analytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Button Pressed")
			.SetEventAction("iTunes Store"));
		Application.OpenURL(Global.ITunesStoreLink);
	}
}
