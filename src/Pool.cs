using UnityEngine;

/// <summary>
/// Object pool (tagged "Pool"): its inactive children are handed out by name.
/// </summary>
public class Pool : MonoBehaviour {
	/// <summary>
	/// Activates and returns an inactive pooled object of that name, or null when none is left.
	/// </summary>
	public GameObject Fetch(string name) {
		foreach (Transform child in transform) {
			if (child.name == name && !child.gameObject.activeSelf) {
				child.gameObject.SetActive(true);
				return child.gameObject;
			}
		}
		return null;
	}
}
