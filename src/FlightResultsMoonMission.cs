using UnityEngine;

/// <summary>
/// Results of a moon mission flight ("Ui/Results"), saved to the user data when the flight is left.
/// </summary>
public class FlightResultsMoonMission : MonoBehaviour {
	/// <summary>
	/// Counts the launch; the first time the moon is reached, records that launch.
	/// </summary>
	public void SaveToUserData(bool moonReached) {
		UserData userData = GameObject.Find("/Global").GetComponent<Global>().UserData;
		if (moonReached && userData.MoonReachedAt == 0) {
			userData.MoonReachedAt = userData.LaunchNumber;
		}
		userData.LaunchNumber++;
	}
}
