using UnityEngine;

// The "earn free CP" button of the buy-CP warning: hidden (renderers off) until the offer wall is on.
public class EarnFreeCPButton : MonoBehaviour
{
	public void showButton()
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.enabled = true;
		}
	}
}
