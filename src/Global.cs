using UnityEngine;

/// <summary>
/// Root object "Global": creates the managers every scene uses and is kept across levels.
/// </summary>
public class Global : MonoBehaviour {
	// Public variables.
	public const string GooglePlayStoreLink = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME";
	public const string ITunesStoreLink = "https://itunes.apple.com/app/idYOUR_APP_ID";
	public const string StoreLink = GooglePlayStoreLink;	// Shares go through Android intents.

	public AudioManager AudioMgr { get; private set; }
	public AdsManager Ads { get; private set; }
	public Soc Social { get; private set; }
	public GoogleAnalyticsV4 Analytics { get; private set; }
	public Utils Utils { get; private set; }
	public UserData UserData { get; private set; }



	void Awake() {
		DontDestroyOnLoad(gameObject);

		UserData = new UserData();
		Utils = new Utils();
		AudioMgr = gameObject.AddComponent<AudioManager>();
		Ads = gameObject.AddComponent<AdsManager>();
		Analytics = gameObject.AddComponent<GoogleAnalyticsV4>();
		Social = gameObject.AddComponent<Soc>();
	}



	void Start() {
		// Sign in at launch, so achievements reported later have a service behind them.
		Social.Init();
	}



	public void LoadLevel(string name) {
		Application.LoadLevel(name);
	}
}
