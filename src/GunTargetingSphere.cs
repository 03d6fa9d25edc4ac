/*
 * Targets by proximity: Awake builds a child trigger sphere on the TargetingSystem layer, and the
 * trigger enter and exit callbacks set or clear the target and mirror it to the linked
 * EntityGunned as the root transform of the collider.
 */
using UnityEngine;

public class GunTargetingSphere : GunTargetingBase {
	// Public variables.
	public float diameter;
	public bool performAngleCheck = true;

	// Private variables.
	private Collider target;



	void Awake() {
		// Create object under transform.
		GameObject obj = new GameObject("TargetingSphere");
		SphereCollider collider = obj.AddComponent<SphereCollider>();
		collider.isTrigger = true;
		// The radius takes the diameter value, and the gizmo draws with the same value, so the
		// drawn sphere matches the collider.
		collider.radius = diameter;
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		obj.layer = LayerMask.NameToLayer("TargetingSystem");
	}



	public override bool Aimed() {
		return target != null;
	}



	public override void SetTarget(Collider newTarget) {
		target = newTarget;
	}



	public override Transform GetTarget() {
		return target != null ? target.transform : null;
	}



	public override float GetAngleToTarget(Transform target) {
		// With the check off the angle is always 0, so any target counts as straight ahead.
		if (performAngleCheck) {
			Vector3 targetVector = target.position - this.transform.position;
			return Vector3.Angle(this.transform.forward, targetVector.normalized);
		} else {
			return 0;
		}
	}



	void OnDrawGizmos() {
		// Draw sphere collider.
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, diameter);
	}



    void OnTriggerEnter(Collider other) {
        target = other;
        if (EntityGunned != null) {
            EntityGunned.Target = other.transform.root;
        }
    }



    void OnTriggerExit(Collider other) {
        target = null;
        if (EntityGunned != null) {
            EntityGunned.Target = null;
        }
    }
}
