/*
 * Holds camera and credit timing values set in the inspector, with no logic.
 */
using UnityEngine;

public class CarPathInfo : MonoBehaviour {

	public float cameraField = 42f;
	public float startCreditTime = 24f;
	public float stopCreditTime = 27f;
}
