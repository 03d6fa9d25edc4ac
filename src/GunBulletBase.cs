using UnityEngine;

/// <summary>
/// Base of the guns' projectiles.
/// </summary>
public class GunBulletBase : MonoBehaviour {
	/// <summary>
	/// Hit handling shared by the projectiles; they call it first. A plain projectile needs none.
	/// </summary>
	protected void OnCollisionEnter(Collision collision) {
	}
}
