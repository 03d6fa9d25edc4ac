using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scene is static state: each test starts from an empty scene with the example's levels and art registered.
/// </summary>
public abstract class SceneTest {
	protected SceneTest() {
		Host.Clear();
		Scenes.Register();
	}

	protected static Global Global {
		get { return GameObject.Find("/Global").GetComponent<Global>(); }
	}

	protected static GameObject Selected {
		get { return EventSystem.current.currentSelectedGameObject; }
	}

	protected static Transform Load(string level, string root) {
		Application.LoadLevel(level);
		Scenes.Run(1);
		return GameObject.Find(root).transform;
	}

	protected static HudGamePlay Flight() {
		return Load(Scenes.Flight, "Ui/Hud").GetComponent<HudGamePlay>();
	}

	protected static Transform Menu() {
		return Load("MainMenu", "HudMainMenu");
	}

	protected static string Text(Transform screen, string path) {
		return screen.FindChild(path).GetComponent<Text>().text;
	}

	protected static bool Shown(Transform screen, string path) {
		return screen.FindChild(path).gameObject.activeSelf;
	}
}
