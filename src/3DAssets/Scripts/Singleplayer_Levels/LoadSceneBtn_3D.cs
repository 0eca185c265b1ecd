/*
 * Loads the scene named in sceneName when the object is released, by touch or by mouse.
 */
using UnityEngine;

public class LoadSceneBtn_3D : MonoBehaviour {
	
	public string sceneName;
	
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
    	LoadScene.LoadLevel(sceneName);
    }
}
