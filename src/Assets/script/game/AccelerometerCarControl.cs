/*
 * Steers a CarControl from device tilt every frame, once setControl and setEnableAcc(true) have
 * both been called. The y tilt is multiplied by a clamped factor of sensitivity times the squared
 * tilt, and its sign is flipped on Android depending on which landscape side is up. It is then
 * turned into a wheel angle bounded by the car spec's limits, which are re-read each frame.
 */
using UnityEngine;


public class AccelerometerCarControl : MonoBehaviour
{	
	private CarControl carControl;
	private float minWheelYAngles;
	private float maxWheelYAngles;
	public float MAX_ACC = 1f;
	private float sensitivity = 1f;
	
	private bool bEnableAcc;
	
	private float curAngle;
	
	void Update()
	{
		if(carControl != null && bEnableAcc)
		{
			updateCarConfig();
			
			float acc = 0f;
			
			float scale;
			
			// Drifting narrows the factor to 0.4–0.6. E.g. sensitivity 1 and tilt 0.5 give 0.25,
			// which is raised to 0.4 while drifting and kept as 0.25 otherwise.
			if(carControl.isDrifting()) {
				 scale = Mathf.Clamp(sensitivity*Input.acceleration.y*Input.acceleration.y, 0.4f, 0.6f);
			}
			else {
				 scale = Mathf.Clamp(sensitivity*Input.acceleration.y*Input.acceleration.y, 0.15f, 1f);
			}
			
			
			if(Application.platform == RuntimePlatform.Android) {
				acc = ((Input.deviceOrientation==DeviceOrientation.LandscapeLeft)?1:-1) * Input.acceleration.y * scale;
			}
			else {
				acc = Input.acceleration.y * scale;
			}
			
			// While acc stays under MAX_ACC in size, the angle is acc times the max angle; beyond
			// it, the angle is fixed at the max or min limit.
			if(Mathf.Abs (acc)<MAX_ACC) {
				curAngle = acc * maxWheelYAngles;
			}
			else if(acc >= MAX_ACC) {
				curAngle = maxWheelYAngles;
			}else {
				curAngle = minWheelYAngles;
			}
			
			carControl.steerWheels(curAngle);
		}
	}
	
	public void setControl(CarControl carControl) {
		// Turning off manualControl leaves steering to this script alone.
		this.carControl = carControl;
		// We don't want to use other control device
		carControl.manualControl = false;
	}
	
	public void setSensitivity(float sensitivity) {
		this.sensitivity = sensitivity;
	}

	public void setEnableAcc(bool bEnableAcc) {
		this.bEnableAcc = bEnableAcc;
	}
	
	public float getCurAngle() {
		return curAngle;
	}
	
	private void updateCarConfig(){
		// In the editor, min and max are read from the opposite spec fields; device builds take
		// them as named.
		if(Application.isEditor){
			maxWheelYAngles = carControl.netCarSpecModifier.minWheelYAngles;
			minWheelYAngles = carControl.netCarSpecModifier.maxWheelYAngles;
		} else{
			minWheelYAngles = carControl.netCarSpecModifier.minWheelYAngles;
			maxWheelYAngles = carControl.netCarSpecModifier.maxWheelYAngles;
		}
		
	}
}
