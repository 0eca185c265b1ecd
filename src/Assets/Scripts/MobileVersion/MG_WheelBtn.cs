/*
 * Turns touches into steering. On touch down or move, it casts a ray from the touch point through
 * cam. A hit on a collider named "left_wheel" or "right_wheel" raises MG_WheelBtn_Clicked(true,
 * isLeft). Lift or cancel resets the state and raises (false, true). The stored state keeps moves
 * over the same side from raising the event again.
 */
using UnityEngine;

public class MG_WheelBtn : MonoBehaviour {

	public enum WheelTouchState {
		WheelTouchState_None 	= 0,
		WheelTouchState_Left	= 1,
		WheelTouchState_Right	= 2,
	};

	public delegate void MG_WheelBtn_EventHandler(bool bWheelStart, bool bLeftWheel);
	public static event MG_WheelBtn_EventHandler MG_WheelBtn_Clicked;
	public Camera cam;
	/// <summary>
	/// Side last reported; None after a release.
	/// </summary>
	private WheelTouchState state;

	//extended finger down method
	void FingerBegin(FingerTouch fingerTouch) {
		checkTouchWheel(fingerTouch.mousePt);
	}

	void FingerMove(FingerTouch fingerTouch) {
		checkTouchWheel(fingerTouch.mousePt);
	}

	void FingerEnd(FingerTouch fingerTouch) {
		wheelEnd();
	}
	void FingerCancel() {
		wheelEnd();
	}

	void checkTouchWheel(Vector2 touchPos) {
		Ray touchRay = cam.ScreenPointToRay(touchPos);

		RaycastHit[] hitTable = Physics.RaycastAll(touchRay);
		foreach(RaycastHit h in hitTable) {
			// An event fires only when the side changes, so a drag from left to right raises a new
			// start for the right. A drag off both wheels keeps the old state and sends nothing
			// until release.
			if(h.collider.name.CompareTo("left_wheel") == 0 && state != WheelTouchState.WheelTouchState_Left) {
				state = WheelTouchState.WheelTouchState_Left;
				leftWheelStart();
				break;
			}
			else if(h.collider.name.CompareTo("right_wheel") == 0 && state != WheelTouchState.WheelTouchState_Right) {
				state = WheelTouchState.WheelTouchState_Right;
				rightWheelStart();
				break;
			}
		}
	}

	//button behaviors
	void leftWheelStart() {
		if(MG_WheelBtn_Clicked != null) {
			MG_WheelBtn_Clicked(true, true);
		}
	}
	void rightWheelStart() {
		if(MG_WheelBtn_Clicked != null) {
			MG_WheelBtn_Clicked(true, false);
		}
	}
	void wheelEnd() {
		state = WheelTouchState.WheelTouchState_None;
		if(MG_WheelBtn_Clicked != null) {
			// The second argument is fixed at true on release, so only the first one says that
			// steering stopped.
			MG_WheelBtn_Clicked(false, true);
		}
	}
}
