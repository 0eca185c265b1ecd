/*
 * Gives the car's rear point, when it is registered, and turns on rigidbody simulation on request.
 * It raises a static event whenever the body collides, and that event is shared by every CarBody
 * instance.
 */
using UnityEngine;


public class CarBody : MonoBehaviour {
    public EngineDriveLayout engineDriveLayout;
	public delegate void CarBodyEmptyDelegate();	
	public static event CarBodyEmptyDelegate OnCollisionEntered;
	
	[System.NonSerialized] public Transform pt_rear; 
	
	
	public void registerRearPoint() {
		// Needs a CarRearPoint component on this object or a child.
		pt_rear = GetComponentInChildren<CarRearPoint>().transform;
	}
	
	public void initPhysics() {
		rigidbody.isKinematic = false;
	}
	
	
	private void OnCollisionEnter() {
		
		if(OnCollisionEntered != null) {
			OnCollisionEntered();		
		}
	}
	
}
