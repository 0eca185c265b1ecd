using UnityEngine;

public static class UIKit
{
	// Is the screen point on the button: its GUITexture, or else its collider (or a child's) as seen by any enabled camera.
	public static bool CheckPointInsideButton(Vector2 screenPoint, GameObject button)
	{
		GUITexture gt = button.GetComponent<GUITexture>();
		if (gt != null) {
			return gt.HitTest(screenPoint);
		}

		foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera))) {
			if (!cam.enabled) continue;
			foreach (RaycastHit hit in Physics.RaycastAll(cam.ScreenPointToRay(screenPoint))) {
				for (Transform t = hit.collider.transform; t != null; t = t.parent) {
					if (t == button.transform) return true;
				}
			}
		}
		return false;
	}
}
