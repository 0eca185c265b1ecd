/*
 * Holds a car part type and an object type number, which typeoficon sets together.
 */
using UnityEngine;

public class IconType : MonoBehaviour {
	
	public CarPartType partType;
	public int  typeOfObj;
	

	public IconType () {
		
		
	
	}
	public void typeoficon(CarPartType parttype,int typeofobj)
	{
		partType = parttype;
		typeOfObj = typeofobj;
	}
	
	
	void Update () {
	
	}
}
