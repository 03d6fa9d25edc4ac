using UnityEngine;

/// <summary>
/// Dial meter: turns its "Needle" child about Z from angle.from (value 0) to angle.to (value maxValue).
/// </summary>
public class AnalogMeter : MonoBehaviour {
	// Public variables.
	public float maxValue = 100;
	public TwoValues angle = new TwoValues(90, -90);



	public float Value {
		set {
			transform.FindChild("Needle").localRotation = Quaternion.Euler(0, 0, angle.from + (angle.to - angle.from) * value / maxValue);
		}
	}
}
