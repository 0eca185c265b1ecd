/*
 * Starts a tour when the object is released, by touch or by mouse. It passes the set environment
 * ID, path ID and tour mode to Tour.LoadTourScene.
 */
using UnityEngine;

public class LoadTourBtn_3D : MonoBehaviour 
{	
	public string envID;
	public string pathID;
	public TourMode mode;
	
	private void FingerEnd(FingerTouch fingerTouch)
	{
		toScene();
	}
	
	void  OnMouseUp()
    {
        toScene();
    }
    
    private void toScene()
    {
    	Tour.LoadTourScene(envID, pathID, mode);
    }
}
