/*
 * Per-part tuning deltas; CarControl adds every instance under a car into one net modifier.
 */
using UnityEngine;

public class CarSpecModifier : MonoBehaviour {
	public float wheelTorqueAcc;
	public float maxWheelTorque;
	public float minWheelTorque;
	public float maxWheelYAngles; 
	public float minWheelYAngles;
	public float brakeTorque;

	// rigidbody related
	public float mass;
	public float drag;
	public float angularDrag;
	
	// score related
	public float power;
	public float appearance;
	public float creativity;
}
