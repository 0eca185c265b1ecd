/*
 * Raises the static FreeModeControlOptionBackBtn_Clicked event when the button is released, by
 * touch on devices and by mouse-up in the editor; the subscribers decide what going back does.
 */
using UnityEngine;

public class FreeModeControlOptionBackBtn : MonoBehaviour {
	public delegate void FreeModeControlOptionBackBtn_EventHandler();
	public static event FreeModeControlOptionBackBtn_EventHandler FreeModeControlOptionBackBtn_Clicked;

	void FingerEnd(FingerTouch fingerTouch) {
		// Touch is ignored in the editor, leaving OnMouseUp as the only trigger there.
		if(!Application.isEditor) back();
	}
	
	//use mouse instead on pc
	void OnMouseUp() {
		back();
	}
	
	//button behaviors
	void back() {
		if(FreeModeControlOptionBackBtn_Clicked != null) {
			FreeModeControlOptionBackBtn_Clicked();
		}
	}
}
