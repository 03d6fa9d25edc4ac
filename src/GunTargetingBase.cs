/*
 * Subclasses decide whether a target is aimed, store and return it, and measure the angle to it,
 * while EntityGunned is a plain settable link.
 */
using UnityEngine;

public abstract class GunTargetingBase : MonoBehaviour {
	// Public variables.
	public abstract bool Aimed();
	public abstract void SetTarget(Collider newTarget);
	public abstract Transform GetTarget();
	public abstract float GetAngleToTarget(Transform target);
	
	// Private variables.
	private EntityGunned entityGunned;
	public EntityGunned EntityGunned {
		get { return entityGunned; }
		set { entityGunned = value; }
	}
}
