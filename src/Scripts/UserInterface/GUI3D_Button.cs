using UnityEngine;

// A 3-D button (collider) tapped through FingerManager: clicks and runs TouchCompleteAction when a tap is completed on it.
public class GUI3D_Button : MonoBehaviour
{
	public bool useSoundEffect = true;

	void FingerEnd(FingerTouch fingerTouch)
	{
		if (useSoundEffect) {
			AudioController.PlayOneShot(AudioController.Sound.Click);
		}
		TouchCompleteAction();
	}

	public virtual void TouchCompleteAction()
	{
	}
}
