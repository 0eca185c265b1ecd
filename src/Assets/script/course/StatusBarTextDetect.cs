/*
 * Holds two status-bar text meshes and destroys its own GameObject when OutOfCam is called.
 */
using UnityEngine;

public class StatusBarTextDetect : MonoBehaviour {
	public TextMesh statusBarTitle;

	public TextMesh  infoNo;
	public StatusBarTextDetect () {
	}
	
	public void OutOfCam()
	{
		Object.Destroy (gameObject);
	}
}
