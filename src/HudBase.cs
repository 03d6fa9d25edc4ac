using UnityEngine;

/// <summary>
/// Base of the HUD canvases: hands the hardware back button (Escape) to the canvas's BackHwButtonPressed, if it has one.
/// </summary>
public abstract class HudBase : MonoBehaviour {
	protected void Start() {
	}



	protected void Update() {
		// Respond to hardware back button.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			SendMessage("BackHwButtonPressed", null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
