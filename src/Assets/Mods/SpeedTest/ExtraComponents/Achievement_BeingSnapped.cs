/*
 * Tracks whether any camera currently renders this object, using Unity's visibility callbacks.
 */
using UnityEngine;

public class Achievement_BeingSnapped : MonoBehaviour {

	public bool isInCamera = false;

	public void OnBecameVisible () {
		isInCamera = true;
	}
	
	public void OnBecameInvisible(){
		isInCamera = false;
	}
}
