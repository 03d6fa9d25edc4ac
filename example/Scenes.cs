using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Type = System.Type;

/// <summary>
/// Does the editor's part: builds the levels, prefab and placeholder art that the game's scripts look up,
/// with only the objects and components they use.
/// </summary>
public static class Scenes {
	public const string Flight = "Flight";
	public const string MoonLanding = "MoonLanding";
	public const float FrameTime = 1 / 60f;



	public static void Register() {
		Host.AddLevel("MainMenu", BuildMainMenu);
		Host.AddLevel(Flight, BuildFlight);
		Host.AddLevel(MoonLanding, BuildMoonLanding);
		Resources.Add("Prefabs/RankEntry", BuildRankEntry());
		foreach (string path in new[] { "Textures/IconApple", "Textures/IconAndroid", "Textures/UI/HudScores" }) {
			Resources.Add(path, new Sprite(path));
		}
		foreach (string sound in new[] { "Click", "Explosion000", "Explosion001", "Explosion002", "Explosion003" }) {
			Resources.Add("Sounds/" + sound, new AudioClip(sound));
		}
		// The games service's side of the game: its achievements.
		Local.Service.DefineAchievement(Soc.AchievementSelfDestrucion, "Blew up the rocket", 10);
		Local.Service.DefineAchievement(Soc.AchievementRocketLaunch, "Launched a rocket", 5);
	}



	public static void Run(int frames) {
		for (int i = 0; i < frames; ++i) {
			Host.RunFrame(FrameTime);
		}
	}



	public static void BuildMainMenu() {
		BuildCommon();
		GameObject canvas = Root("HudMainMenu");
		Transform main = Node("Main", canvas.transform).transform;
		Node("Launch", Button("Mission", main).transform, typeof(Text));
		Node("Record", Button("Survival", main).transform, typeof(Text));
		Button("Settings", main);
		Transform games = Button("GoogleGames", main).transform;
		Node("Image", games, typeof(Image));
		Node("Text", games, typeof(Text));
		Transform settings = Node("Settings", canvas.transform).transform;
		foreach (string name in new[] { "Sfx", "Music", "Input" }) {
			Button(name, settings).AddComponent<Text>();
		}
		Button("Credits", settings);
		Button("Back", canvas.transform);
		Node("Bottom", canvas.transform);

		Animator animator = canvas.AddComponent<Animator>();
		animator.Play("HudMM_Main");
		animator.AddTransition("HudMM_Main", "Settings", "HudMM_Settings");
		animator.AddTransition("HudMM_Settings", "Credits", "HudMM_Credits");
		animator.AddTransition("HudMM_Settings", "Back", "HudMM_Main");
		animator.AddTransition("HudMM_Credits", "Back", "HudMM_Settings");
		canvas.AddComponent<HudMainMenu>();
		canvas.SetActive(true);
	}



	/// <summary>
	/// The rocket at the origin, a target ahead of it, a sphere-targeting turret to its right, a raycast cannon
	/// behind it aiming at it, the pool of smoke and missiles, and the flight HUD.
	/// </summary>
	public static void BuildFlight() {
		BuildCommon();
		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(CameraController));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 5, -40);

		GameObject rocket = Root("Player", typeof(Rocket), typeof(SphereCollider), typeof(Rigidbody));
		rocket.tag = "Player";
		rocket.layer = LayerMask.NameToLayer("RocketItemCollider");
		rocket.GetComponent<SphereCollider>().radius = 1;
		rocket.GetComponent<Rigidbody>().isKinematic = true;
		rocket.SetActive(true);

		GameObject pool = Root("Pool", typeof(Pool));
		pool.tag = "Pool";
		for (int i = 0; i < 12; ++i) {
			Node(string.Format("Smoke{0:000}", i % 2), pool.transform, typeof(PoolItem), typeof(Rigidbody)).SetActive(false);
		}
		for (int i = 0; i < 2; ++i) {
			GameObject missile = Node("Missile", pool.transform, typeof(GunHomingMissile), typeof(SphereCollider));
			missile.GetComponent<GunHomingMissile>().startDelay = 0.2f;
			missile.GetComponent<Rigidbody>().useGravity = false;
			missile.SetActive(false);
		}
		pool.SetActive(true);

		GameObject target = Root("Target", typeof(SphereCollider));
		target.transform.position = new Vector3(3, 2, 25);
		target.GetComponent<SphereCollider>().radius = 2;
		Node("AimMissile", target.transform, typeof(Renderer), typeof(AimMissileController));
		GameObject healthBar = Node("HealthBar", target.transform);
		Transform mesh = Node("Mesh", healthBar.transform).transform;
		Node("Background", mesh, typeof(Renderer));
		Node("Bar", Node("Adjuster", mesh).transform, typeof(Renderer));
		healthBar.AddComponent<HealthBarController>().colors = new Gradient {
			colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.green, 1) }
		};
		target.SetActive(true);

		GameObject turret = Root("Turret", typeof(Rigidbody), typeof(GunTargetingSphere), typeof(EntityGunned));
		turret.transform.position = new Vector3(20, 0, 0);
		turret.GetComponent<Rigidbody>().isKinematic = true;
		turret.GetComponent<GunTargetingSphere>().diameter = 10;
		turret.SetActive(true);

		GameObject cannon = Root("Cannon", typeof(GunTargetingRaycast));
		cannon.transform.position = new Vector3(0, 0, -30);
		Node("SpawnPoint", Node("Barrel", cannon.transform).transform);
		cannon.GetComponent<GunTargetingRaycast>().shootingRange = 50;
		cannon.SetActive(true);

		GameObject ui = Root("Ui");
		GameObject hud = Node("Hud", ui.transform);
		Transform bottom = Node("Bottom", hud.transform).transform;
		Node("Health", bottom, typeof(Slider));
		Node("Text", Node("Ammo", bottom).transform, typeof(Text));
		Transform meter = Node("Meter", bottom).transform;
		foreach (string name in new[] { "Speed", "Fuel", "Nitro" }) {
			Node("Needle", Node(name, meter, typeof(AnalogMeter)).transform);
		}
		Node("Distance", meter.FindChild("Speed"), typeof(Text));
		Button("SelfDestruct", bottom);
		Button("Back", hud.transform);
		Button("Tweet", hud.transform);
		Transform pause = Node("Pause", hud.transform).transform;
		Node("Text", pause, typeof(Text));
		Button("Resume", pause);
		hud.AddComponent<CanvasScaler>();
		hud.AddComponent<HudGamePlay>();
		Node("Results", ui.transform, typeof(FlightResultsMoonMission));
		ui.SetActive(true);
	}



	public static void BuildMoonLanding() {
		BuildCommon();
		GameObject canvas = Root("HudMoonLanding");
		Button("Back", canvas.transform);
		canvas.AddComponent<HudMoonLanding>();
		canvas.SetActive(true);
	}



	/// <summary>
	/// Rows of the high-score list: "No", "Name", "Time" texts and the platform "Icon".
	/// </summary>
	public static GameObject BuildRankEntry() {
		GameObject entry = new GameObject("RankEntry");
		foreach (string name in new[] { "No", "Name", "Time" }) {
			Node(name, entry.transform, typeof(tk2dTextMesh));
		}
		Node("Icon", entry.transform, typeof(SpriteRenderer));
		return entry;
	}



	/// <summary>
	/// Global is kept across levels, so only the first level creates it; every level has its event system.
	/// </summary>
	private static void BuildCommon() {
		if (GameObject.Find("/Global") == null) {
			new GameObject("Global", typeof(Global));
		}
		new GameObject("EventSystem", typeof(EventSystem));
	}



	/// <summary>
	/// A scene root, built inactive so that its components wake up once the whole tree is there.
	/// </summary>
	private static GameObject Root(string name, params Type[] components) {
		return Node(name, null, components);
	}



	/// <summary>
	/// A selectable UI button: its animator shows the "Selected" flag.
	/// </summary>
	private static GameObject Button(string name, Transform parent) {
		return Node(name, parent, typeof(RectTransform), typeof(Animator));
	}



	private static GameObject Node(string name, Transform parent, params Type[] components) {
		GameObject go = new GameObject(name, components.Where(type => type == typeof(RectTransform)).ToArray());
		go.transform.parent = parent;
		if (parent == null) {
			go.SetActive(false);
		}
		foreach (Type type in components.Where(type => type != typeof(RectTransform))) {
			go.AddComponent(type);
		}
		return go;
	}
}
