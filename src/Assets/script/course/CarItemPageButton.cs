/*
 * Swaps the page icon's _MainTex between the on and off texture for a type index, which must be in
 * range of the array used.
 */
using UnityEngine;

public class CarItemPageButton : MonoBehaviour {
	public Texture2D[] typeIconOff;
	public Texture2D[] typeIconOn;
	public GameObject pageicon;
	
	public CarItemPageButton () {
	}
	
	public void enableTypeIcon(int typeicon)
	{
		
		pageicon.renderer.material.SetTexture("_MainTex", typeIconOn[typeicon]);
	}
	
	public void disableTypeIcon(int typeicon)
	{
		
		pageicon.renderer.material.SetTexture("_MainTex", typeIconOff[typeicon]);
	}

	void Start () {
	}

	void Update () {
	
	}
}
