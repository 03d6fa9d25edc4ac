using UnityEngine;

/// <summary>
/// World-space health bar scaled and tinted from a 0 to 100 health value.
/// </summary>
public class HealthBarController : MonoBehaviour {
	// Public variables.
	[Range(0, 100)]	// Health in range of 0-100.
	public float health = 100;
	public Gradient colors;
	public bool faceCamera = true;



	// Private variables.
	private Vector3 offset;

	// Private non-static shared variables.
	private Transform mesh;
	private Transform adjuster;
	private Renderer barRenderer;



	void Awake() {
		mesh = transform.FindChild("Mesh");
		adjuster = mesh.FindChild("Adjuster");
		barRenderer = adjuster.FindChild("Bar").GetComponent<Renderer>();
	}



	void Start() {
		// Set background rendering queue 1 below bar.
		transform.FindChild("Mesh/Background").GetComponent<Renderer>().material.renderQueue--;

		// Set initial health.
		SetHealth(health);
	}



	void Update () {
		// Update color.
		barRenderer.material.color = colors.Evaluate(health / 100);

		// Face camera.
		if (faceCamera) {
			// Facing world back rather than the camera keeps the bar flat towards a camera looking
			// along +Z.
			transform.rotation = Quaternion.LookRotation(Vector3.back);
		}
	}



    /** Sets the healthbar based on the amount of health of the parent.
     * @param  value  New health in percentage.
     */
    public void SetHealth(float value) {
        // NaN or infinite values, such as from a divide by zero max health, are ignored so the
        // scale stays valid.
        if (float.IsNaN(value) || float.IsInfinity(value)) {
            return;
        }
        health = value;

        // Only X shrinks: health 40 gives scale 0.4 on the adjuster.
        adjuster.localScale = new Vector3(health / 100, 1, 1);
    }

	/**
	 * Sets position of healthbar (ignoring parent's rotation).
	 */
	public void SetOffset(Vector3 offset) {
		this.offset = offset;
		this.transform.localPosition = offset;
	}
}
