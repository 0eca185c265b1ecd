/*
 * Sets the page GUITexture to the on or off texture for a type index; the index must be in range
 * of the array used.
 */
using UnityEngine;

public class ItemPageIcon : MonoBehaviour {
	public Texture[] typeIconOff;
	public Texture[] typeIconOn;
	public GUITexture pageicon;
	
	public ItemPageIcon () {
	}
	
	public void enableTypeIcon(int typeicon)
	{
		pageicon.texture = typeIconOn[typeicon];
	}
	
	public void disableTypeIcon(int typeicon)
	{
		pageicon.texture = typeIconOff[typeicon];
	}

	void Start () {
	}

	void Update () {
	
	}
}
