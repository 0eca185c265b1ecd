using UnityEngine;

public class CarAsset : MonoBehaviour {
	private void Awake () {
		gameObject.layer = LayerMask.NameToLayer("CarAsset");
		Collider[] cs = GetComponentsInChildren<Collider>();
		foreach (Collider c in cs) {
			c.gameObject.layer = LayerMask.NameToLayer("CarAsset");
		}
	}
}
