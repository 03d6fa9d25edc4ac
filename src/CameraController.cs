using UnityEngine;

/// <summary>
/// Main camera: shakes on request and settles back; a paused camera stays still.
/// </summary>
public class CameraController : MonoBehaviour {
	// Private variables.
	private float shakeTime;
	private float shakeStrength;
	private Vector3 restPosition;

	public bool Paused { get; set; }



	/// <summary>
	/// Shakes the camera for duration seconds, by up to strength units a second.
	/// </summary>
	public void Shake(float duration, float strength) {
		if (shakeTime <= 0) {
			restPosition = transform.localPosition;
		}
		shakeTime = duration;
		shakeStrength = strength;
	}



	void LateUpdate() {
		if (Paused || shakeTime <= 0) {
			return;
		}
		shakeTime -= Time.deltaTime;
		transform.localPosition = (shakeTime > 0) ? restPosition + Random.insideUnitSphere * shakeStrength * Time.deltaTime : restPosition;
	}
}
