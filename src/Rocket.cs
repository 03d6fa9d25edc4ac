using UnityEngine;

/// <summary>
/// The player's rocket (tagged "Player").
/// </summary>
public class Rocket : MonoBehaviour {
	/// <summary>
	/// Blows the rocket up: an explosion sound, and the rocket leaves the scene.
	/// </summary>
	public void Explode() {
		GameObject.Find("/Global").GetComponent<Global>().AudioMgr.PlaySound(
			string.Format("Explosion{0:000}", Random.Range(0, 4)));
		gameObject.SetActive(false);
	}
}
