/*
 * Raises the static MG_ResetBtn_Clicked event on release, by touch on devices and by mouse-up in
 * the editor.
 */
using UnityEngine;

public class MG_ResetBtn : MonoBehaviour {
	public delegate void MG_ResetBtn_EventHandler();
	public static event MG_ResetBtn_EventHandler MG_ResetBtn_Clicked;

	void FingerEnd(FingerTouch fingerTouch) {
		// In the editor only OnMouseUp triggers a reset, so a click raises one event.
		if(!Application.isEditor) carReset();
	}

	//use mouse instead on pc
	void OnMouseUp() {
		carReset();
	}

	//button behaviors
	void carReset() {
		if(MG_ResetBtn_Clicked != null) {
			MG_ResetBtn_Clicked();
		}
	}
}
