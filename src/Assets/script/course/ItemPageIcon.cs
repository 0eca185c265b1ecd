using UnityEngine;

public class ItemPageIcon : MonoBehaviour {
	public Texture[] typeIconOff;
	public Texture[] typeIconOn;
	public GUITexture pageicon;
	
	public ItemPageIcon () {
	}
	
	public void enableTypeIcon(int typeicon)
	{
		pageicon.texture = typeIconOn[(int)typeicon];
	}
	
	public void disableTypeIcon(int typeicon)
	{
		pageicon.texture = typeIconOff[(int)typeicon];
	}

	void Start () {
	}

	void Update () {
	
	}
}
