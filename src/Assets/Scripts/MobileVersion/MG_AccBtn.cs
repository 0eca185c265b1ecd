/*
 * Reports the accelerator state through MG_AccBtn_Clicked: true when a finger goes down on the
 * button, false when it lifts or the touch is cancelled.
 */
using UnityEngine;

public class MG_AccBtn : MonoBehaviour {
	public delegate void MG_AccBtn_EventHandler(bool bAccStart);
	public static event MG_AccBtn_EventHandler MG_AccBtn_Clicked;
	private bool _isAccOn = false;
	
	//extended finger down method
	void FingerBegin(FingerTouch fingerTouch) {
		accStart();
	}
	/// <summary>
	/// A cancelled touch sends false like a lift, so acceleration is not left on.
	/// </summary>
	void FingerCancel() {
		accEnd();
	}
	void FingerEnd(FingerTouch fingerTouch) {
		accEnd();
	}
	
	//button behaviors
	void accStart() {
		_isAccOn = true;
		
		if(MG_AccBtn_Clicked != null) {
			MG_AccBtn_Clicked(true);
		}
	}
	void accEnd() {
		_isAccOn = false;
		if(MG_AccBtn_Clicked != null) {
			MG_AccBtn_Clicked(false);
		}
	}
}
