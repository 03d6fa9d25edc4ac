/// <summary>
/// The player's progress and settings, kept encrypted in SecurePlayerPrefs.
/// </summary>
public class UserData {
	public enum EnumInputType { Accelerometer, Joystick }

	// Password of the encrypted preferences.
	public const string Password = "YOUR_PREFS_PASSWORD";



	/// <summary>
	/// Number of the next launch, from 1.
	/// </summary>
	public int LaunchNumber {
		get {
			return SecurePlayerPrefs.GetInt("LaunchNumber", 1, Password);
		}
		set {
			SecurePlayerPrefs.SetInt("LaunchNumber", value, Password);
			SecurePlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Launch that first reached the moon; 0 while it has not been reached.
	/// </summary>
	public int MoonReachedAt {
		get {
			return SecurePlayerPrefs.GetInt("MoonReachedAt", 0, Password);
		}
		set {
			SecurePlayerPrefs.SetInt("MoonReachedAt", value, Password);
			SecurePlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Longest survival, in seconds.
	/// </summary>
	public float SurvivalRecord {
		get {
			return SecurePlayerPrefs.GetFloat("SurvivalRecord", 0, Password);
		}
		set {
			SecurePlayerPrefs.SetFloat("SurvivalRecord", value, Password);
			SecurePlayerPrefs.Save();
		}
	}

	public EnumInputType InputType {
		get {
			return (EnumInputType) SecurePlayerPrefs.GetInt("InputType", (int) EnumInputType.Accelerometer, Password);
		}
		set {
			SecurePlayerPrefs.SetInt("InputType", (int) value, Password);
			SecurePlayerPrefs.Save();
		}
	}



	public void Clear() {
		SecurePlayerPrefs.DeleteAll();
		SecurePlayerPrefs.Save();
	}
}
