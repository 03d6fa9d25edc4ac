using UnityEngine;

/// <summary>
/// Plays sound effects by name; the sound and music switches are kept in SecurePlayerPrefs.
/// </summary>
public class AudioManager : MonoBehaviour {
	// Private variables.
	private AudioSource sfx;
	private AudioSource music;



	void Awake() {
		sfx = gameObject.AddComponent<AudioSource>();
		music = gameObject.AddComponent<AudioSource>();
		music.mute = !EnableMusic;
	}



	/// <summary>
	/// Plays the clip "Sounds/name" when sound is on.
	/// </summary>
	public void PlaySound(string name) {
		if (EnableSound) {
			sfx.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + name));
		}
	}



	public bool EnableSound {
		get {
			return SecurePlayerPrefs.GetBool("EnableSound", true, UserData.Password);
		}
		set {
			SecurePlayerPrefs.SetBool("EnableSound", value, UserData.Password);
			SecurePlayerPrefs.Save();
		}
	}



	public bool EnableMusic {
		get {
			return SecurePlayerPrefs.GetBool("EnableMusic", true, UserData.Password);
		}
		set {
			SecurePlayerPrefs.SetBool("EnableMusic", value, UserData.Password);
			SecurePlayerPrefs.Save();
			music.mute = !value;
		}
	}
}
