/*
 * Targets whatever lies in front of the barrel's spawn point: a ray along its forward axis,
 * limited to shootingRange and one layer, records the collider it hits.
 */
using UnityEngine;

public class GunTargetingRaycast : GunTargetingBase {
	// Public variables.
	public float shootingRange;

	// Private variables.
	private Collider lastTarget;
	private Transform tSpawnPoint;



	void Awake() {
		tSpawnPoint = transform.FindChild("Barrel/SpawnPoint");
	}



	public override bool Aimed() {
		// Perform raycast.
		int targetLayer = LayerMask.NameToLayer("RocketItemCollider");
		RaycastHit hit;
		// The mask 1 << layer limits hits to that one layer; a miss leaves lastTarget unchanged,
		// so GetTarget can still return an earlier target.
		bool foundTarget = Physics.Raycast(tSpawnPoint.position, tSpawnPoint.forward, out hit, shootingRange, 1 << targetLayer);
		if (foundTarget) {
			lastTarget = hit.collider;
		}
		return foundTarget;
	}



	public override void SetTarget(Collider newTarget) {
		lastTarget = newTarget;
	}



	public override Transform GetTarget() {
		return lastTarget != null ? lastTarget.transform : null;
	}



	public override float GetAngleToTarget(Transform target) {
		Vector3 targetVector = target.position - tSpawnPoint.position;
		return Vector3.Angle(tSpawnPoint.forward, targetVector);
	}
}
