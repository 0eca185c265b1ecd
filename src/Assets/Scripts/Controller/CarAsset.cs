/*
 * Puts this object, and every child object that has a collider, on the "CarAsset" layer when it
 * wakes.
 */
using UnityEngine;

public class CarAsset : MonoBehaviour {
	private void Awake () {
		gameObject.layer = LayerMask.NameToLayer("CarAsset");
		foreach (Collider c in GetComponentsInChildren<Collider>()) {
			c.gameObject.layer = LayerMask.NameToLayer("CarAsset");
		}
	}
}
