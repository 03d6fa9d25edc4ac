using UnityEngine;

/// <summary>
/// Missile lock marker ("AimMissile" under a target): shown while at least one missile is aimed at the target.
/// </summary>
public class AimMissileController : MonoBehaviour {
	// Private variables.
	private int aimedCount;



	void Awake() {
		GetComponent<Renderer>().enabled = false;
	}



	public void SetAimed(bool aimed) {
		aimedCount += aimed ? 1 : -1;
		GetComponent<Renderer>().enabled = aimedCount > 0;
	}
}
