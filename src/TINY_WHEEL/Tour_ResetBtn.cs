/*
 * Reset button that snaps the orbit camera back on tap, using FingerEnd on devices and OnMouseUp
 * with a mouse; FingerEnd is skipped in the editor.
 */
using UnityEngine;

public class Tour_ResetBtn:MonoBehaviour
{
	public TouchOrbit touchOrbit;

	private void FingerEnd (FingerTouch evt)
	{
		if (!Application.isEditor) {
			resetCamera();
		}
	}

	private void OnMouseUp ()
	{
		resetCamera();
	}

	public void resetCamera ()
	{
		touchOrbit.reset();
	}
}
