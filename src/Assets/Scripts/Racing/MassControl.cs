/*
 * Sets the attached rigidbody's center of mass to the local massCenter and draws it as a red
 * sphere.
 */
using UnityEngine;

public class MassControl : MonoBehaviour {
	public Vector3 massCenter;

	public void initPhysics() {
        rigidbody.centerOfMass = massCenter;
    }

    void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position + massCenter, 0.1f);
	}
}
