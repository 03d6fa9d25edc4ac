using UnityEngine;

/// <summary>
/// Object handed out by a Pool; it stays the pool's child.
/// </summary>
public class PoolItem : MonoBehaviour {
	/// <summary>
	/// Puts the object back in its pool, inactive, ready to be fetched again.
	/// </summary>
	public void ReturnToPool() {
		gameObject.SetActive(false);
	}
}
