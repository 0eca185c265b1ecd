using UnityEngine;

/// <summary>
/// Raises the event with true on press and false on release or cancel.
/// </summary>
public class MG_BrakeBtn : MonoBehaviour {
	public delegate void MG_BrakeBtn_EventHandler(bool bBrakeStart);
	public static event MG_BrakeBtn_EventHandler MG_BrakeBtn_Clicked;
	private bool _isBrakeOn = false;
	
	//extended finger down method
	void FingerBegin(FingerTouch fingerTouch) {
		breakStart();
	}
	void FingerStationary(FingerTouch fingerTouch) {
		// When player fast pressed brake and acc, the system may recognize it as FingerStationary instead of FingerBegin.
		if(!_isBrakeOn) {
			breakStart();
		}
	}
	void FingerEnd(FingerTouch fingerTouch) {
		breakEnd();
	}
	void FingerCancel() {
		breakEnd();
	}
	
	//button behaviors
	void breakStart() {
		_isBrakeOn = true;
		if(MG_BrakeBtn_Clicked != null) {
			MG_BrakeBtn_Clicked(true);
		}
	}
	void breakEnd() {
		_isBrakeOn = false;
		if(MG_BrakeBtn_Clicked != null) {
			MG_BrakeBtn_Clicked(false);
		}
	}
}
