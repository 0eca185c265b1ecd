/*
 * Turns on-screen button touches into driving input for a car. A finger is tied, when it first
 * touches down, to either the steering pair (left/right) or the pedal pair (front/back). Later
 * moves of that finger set a -1/0/1 value for its pair, and lifting or cancelling the finger
 * resets the value to 0. LateUpdate turns these values into a wheel angle and a brake toggle, and
 * FixedUpdate applies drive torque only while the front pedal is held. The base class holds the
 * CarControl being driven and treats the controller as enabled only while a car is assigned.
 */
using UnityEngine;

public class IOSButtonCarControl : IOSCarControl {
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject frontButton;
	public GameObject backButton;
	
	/// <summary>
	/// Finger id that owns the steering buttons, or -1 when none does. Only one finger is tracked
	/// per pair, so a second finger on left/right is ignored until the first one ends.
	/// </summary>
	private int navigateTouchID = -1;
	private int accTouchID = -1;
	
	private int accCar = 0;
	private int turningCar = 0;
	
	private bool isApplyingBreak = false;
	
	public override void OnTouchBegan (UITouch touch) {
		registerTouch (touch);
		touchUpdate (touch);
	}
	
	public override void OnTouchMoved (UITouch touch) {
		touchUpdate (touch);
	}
	
	public override void OnTouchEnded (UITouch touch) {
		deregisterTouch (touch);
	}
	
	public override void OnTouchCanceled (UITouch touch) {
		deregisterTouch (touch);
	}
	
	private void registerTouch (UITouch touch) {
		// A touch that starts on a steering button claims steering only if no finger holds it;
		// otherwise it may claim the pedals. A touch that starts elsewhere claims neither, and
		// touchUpdate ignores it.
		if (navigateTouchID == -1 &&
			(UIKit.CheckPointInsideButton (touch.position, leftButton) || 
				UIKit.CheckPointInsideButton (touch.position, rightButton))) {
				navigateTouchID = touch.fingerId;
		} else if (accTouchID == -1 &&
			(UIKit.CheckPointInsideButton (touch.position, frontButton) || 
				UIKit.CheckPointInsideButton (touch.position, backButton))) {
				accTouchID = touch.fingerId;
		}
	}
	
	private void touchUpdate (UITouch touch) {
		// Sliding the owning finger off every button of its pair drops that pair's value to 0 but
		// keeps ownership until the finger lifts.
		if (touch.fingerId == navigateTouchID) {
			if (UIKit.CheckPointInsideButton (touch.position, leftButton)) {
				turningCar = 1;
			} else if (UIKit.CheckPointInsideButton (touch.position, rightButton)) {
				turningCar = -1;
			} else {
				turningCar = 0;
			}
		} else if (touch.fingerId == accTouchID) {
			if (UIKit.CheckPointInsideButton (touch.position, frontButton)) {
				accCar = 1;
			} else if (UIKit.CheckPointInsideButton (touch.position, backButton)) {
				accCar = -1;
			} else {
				accCar = 0;
			}
		}
	}
	
	private void deregisterTouch (UITouch touch) {
		if (touch.fingerId == navigateTouchID) {
			navigateTouchID = -1;
			turningCar = 0;
		} else if (touch.fingerId == accTouchID) {
			accTouchID = -1;
			accCar = 0;
		}
	}
	
	protected void LateUpdate () {
		if (!isEnabled ()) return;
		
		// The brake is toggled only when the back pedal is pressed or released, tracked by
		// isApplyingBreak, so applyBrake and releaseBrake are not called every frame.
		if (!isApplyingBreak && accCar == -1) {
			carControl.applyBrake ();
			isApplyingBreak = true;
		} else if (isApplyingBreak && accCar != -1) {
			carControl.releaseBrake ();
			isApplyingBreak = false;
		}
		
		if (turningCar == 1) {
			// Left (1) steers to minWheelYAngles, right (-1) to maxWheelYAngles, and no steering
			// input recentres the wheels at 0.
			carControl.steerWheels (carControl.netCarSpecModifier.minWheelYAngles);
		} else if (turningCar == -1) {
			carControl.steerWheels (carControl.netCarSpecModifier.maxWheelYAngles);
		} else {
			carControl.steerWheels (0);
		}
	}
	
	protected void FixedUpdate () {
		if (!isEnabled ()) return;

		if (accCar == 1) {
			carControl.applyTorqueToWheels (carControl.netCarSpecModifier.wheelTorqueAcc);
		} else {
			carControl.setWheelTorque (0);
		}
	}
}

public class IOSCarControl : UIViewController {
	public CarControl carControl;
	
	private bool _isEnabled = true;
	
	// Use this for initialization
	protected void Start () {
		SetInteractEnable (isEnabled ());
	}
	
	public bool isEnabled () {
		// Start, setIsEnabled and takeControl all pass this combined value to SetInteractEnable,
		// so interaction stays off until a car is assigned.
		return _isEnabled && carControl != null;
	}
	
	public void setIsEnabled (bool value) {
		_isEnabled = value;
		SetInteractEnable (isEnabled ());
	}
	
	public void takeControl (CarControl carControl) {
		this.carControl = carControl;
		this.carControl.manualControl = false;
		SetInteractEnable (isEnabled ());
	}
}
