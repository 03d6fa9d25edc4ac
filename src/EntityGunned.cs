using UnityEngine;

/// <summary>
/// Entity carrying a gun: its targeting part reports the target here.
/// </summary>
public class EntityGunned : MonoBehaviour {
	public Transform Target { get; set; }



	void Awake() {
		// Hand this entity to the targeting part, so it can push targets to it.
		GetComponentInChildren<GunTargetingBase>().EntityGunned = this;
	}
}
