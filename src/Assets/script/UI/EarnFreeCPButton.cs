using UnityEngine;

// The "earn free CP" button of the buy-CP warning: hidden (renderer off) until the offer wall is on; its dialog may be
// closed then.
public class EarnFreeCPButton : MonoBehaviour
{
	public void showButton()
	{
		renderer.enabled = true;
	}
}
