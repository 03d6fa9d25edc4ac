using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Starts the game's scripts the way Unity would and plays one short session, printing what the screens show.
/// </summary>
public static class Program {
	public static void Main() {
		Scenes.Register();
		Application.LoadLevel("MainMenu");
		Scenes.Run(2);
		Transform menu = GameObject.Find("HudMainMenu").transform;
		Show(menu, "Main/Mission/Launch", "Main/Survival/Record", "Main/GoogleGames/Text", "Settings/Sfx", "Settings/Music", "Settings/Input");

		Step("Open Settings and switch the sound effects off");
		menu.GetComponent<HudMainMenu>().OnClickSettings();
		Scenes.Run(1);
		menu.GetComponent<HudMainMenu>().OnClickSfx();
		Show(menu, "Settings/Sfx");
		Console.WriteLine("Screen: {0}, selected: {1}", Screen(menu), EventSystem.current.currentSelectedGameObject);
		menu.GetComponent<HudMainMenu>().OnClickSfx();

		Step("Hardware back leaves Settings");
		Input.PressKey(KeyCode.Escape);
		Scenes.Run(2);
		Console.WriteLine("Screen: {0}, selected: {1}", Screen(menu), EventSystem.current.currentSelectedGameObject);

		Step("Start a mission");
		menu.GetComponent<HudMainMenu>().OnClickMission();
		Application.LoadLevel(Scenes.Flight);
		Scenes.Run(2);
		HudGamePlay hud = GameObject.Find("Ui/Hud").GetComponent<HudGamePlay>();
		hud.Health = 80;
		hud.Ammo = 12.9f;
		hud.Speed = 50;
		hud.Distance = 4242;
		Show(hud.transform, "Bottom/Ammo/Text", "Bottom/Meter/Speed/Distance");
		Console.WriteLine("Health: {0}", hud.Health);

		Step("A homing missile flies to the target");
		GameObject missile = GameObject.Find("Pool").GetComponent<Pool>().Fetch("Missile");
		Transform target = GameObject.Find("Target").transform;
		missile.transform.position = new Vector3(0, 2, 0);
		missile.GetComponent<GunHomingMissile>().Reset(target);
		Console.WriteLine("Aim marker shown: {0}", target.FindChild("AimMissile").GetComponent<Renderer>().enabled);
		int frames = 0;
		while (missile.activeSelf && frames++ < 600) {
			Scenes.Run(1);
		}
		Console.WriteLine("Missile back in the pool after {0} frames: {1}; aim marker shown: {2}; smoke out: {3}",
			frames, !missile.activeSelf, target.FindChild("AimMissile").GetComponent<Renderer>().enabled, ActiveSmoke());
		Console.WriteLine("Camera: {0}", Camera.main.transform.position);

		Step("Pause and resume");
		Input.PressKey(KeyCode.Escape);
		Scenes.Run(1);
		Console.WriteLine("Paused: {0}, pause text shown: {1}, selected: {2}", hud.Paused, hud.transform.FindChild("Pause/Text").gameObject.activeSelf,
			EventSystem.current.currentSelectedGameObject);
		hud.OnResumeClick();
		Console.WriteLine("Paused: {0}, bottom shown: {1}", hud.Paused, hud.transform.FindChild("Bottom").gameObject.activeSelf);

		Step("Self-destruct");
		hud.SelfDestructVisible = true;
		hud.OnSelfDestructClick();
		Console.WriteLine("Rocket still flying: {0}", GameObject.Find("Player") != null);

		Step("Leave the mission");
		hud.BackButtonVisible = true;
		hud.OnBackClick();
		Console.WriteLine("Level: {0}, next launch: {1}", Application.loadedLevelName, GameObject.Find("Global").GetComponent<Global>().UserData.LaunchNumber);

		Step("High scores");
		List<IDictionary> times = new List<IDictionary>();
		foreach (string[] row in new[] { new[] { "Ada", "83.5", "1" }, new[] { "", "83.5", "2" }, new[] { "Lin", "91.25", "1" } }) {
			times.Add(new Dictionary<string, string> { { "name", row[0] }, { "time", row[1] }, { "platform", row[2] } });
		}
		foreach (Transform entry in HighScores.CreateList(1, times, 1).transform) {
			Console.WriteLine("{0} {1} {2} {3}", Text(entry, "No"), Text(entry, "Name"), Text(entry, "Time"),
				entry.FindChild("Icon").GetComponent<SpriteRenderer>().sprite);
		}

		Step("Moon landing, back to the main menu");
		Application.LoadLevel(Scenes.MoonLanding);
		Scenes.Run(1);
		GameObject.Find("HudMoonLanding").GetComponent<HudMoonLanding>().OnClickBack();
		Scenes.Run(1);
		Show(GameObject.Find("HudMainMenu").transform, "Main/Mission/Launch");
	}



	private static void Step(string title) {
		Console.WriteLine();
		Console.WriteLine("== " + title);
	}



	private static void Show(Transform screen, params string[] paths) {
		foreach (string path in paths) {
			Console.WriteLine("{0}: {1}", path, screen.FindChild(path).GetComponent<Text>().text.Replace("\n", " "));
		}
	}



	private static string Text(Transform entry, string child) {
		return entry.FindChild(child).GetComponent<tk2dTextMesh>().text;
	}



	private static string Screen(Transform menu) {
		foreach (string state in new[] { "HudMM_Main", "HudMM_Settings", "HudMM_Credits" }) {
			if (menu.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state)) {
				return state;
			}
		}
		return "?";
	}



	private static int ActiveSmoke() {
		int count = 0;
		foreach (Transform item in GameObject.Find("Pool").transform) {
			if (item.name.StartsWith("Smoke") && item.gameObject.activeSelf) {
				++count;
			}
		}
		return count;
	}
}
