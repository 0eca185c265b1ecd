/*
 * Changes the look of an item slot drawn with GUITexture. It swaps textures on the background and
 * part slots and toggles the coin, CP and lock objects. Unlike the mesh-based button, disabling a
 * price icon here hides only the icon object and leaves the GUIText fields untouched.
 */
using UnityEngine;

public class IconSlot : MonoBehaviour 
{
	public GUITexture icon;
	public GameObject lockIcon;
	public GUITexture[] partsSlot;
	public GUITexture iconBackground;
	public Texture[] partsSlotTextureActive;
	public Texture[] partsSlotTextureNormal;
	public Texture backgroundTextureOn;
	public Texture backgroundTextureOff;
	public GUIText coinText;
	public GUIText cpText;
	public GameObject coinIcon;
	public GameObject cpIcon;
	
	public IconSlot()
	{
	}
	
	public void enablePrice()
	{
		enableCPIcon();
		enableCoinIcon();
	}
	
	public void disablePrice()
	{
		disableCPIcon();
		disableCoinIcon();
	}
	
	public void enableCoinIcon()
	{
		coinIcon.SetActiveRecursively(true);
	}
	public void disableCoinIcon()
	{
		coinIcon.SetActiveRecursively(false);
	}
	public void enableCPIcon()
	{
		cpIcon.SetActiveRecursively(true);
	}
	public void disableCPIcon()
	{
		cpIcon.SetActiveRecursively(false);
	}
	
	public void enabledIcon()
	{
		iconBackground.texture = backgroundTextureOn;
	}
	public void disabledIcon()
	{
		iconBackground.texture = backgroundTextureOff;
	}
	/// <summary>
	/// slotnum must be a valid index into partsSlot and both texture arrays, all read at the same
	/// position.
	/// </summary>
	public void enabledNum(int  slotnum)
	{
		partsSlot[slotnum].texture = partsSlotTextureActive[slotnum];
	}
	public void disabledNum(int  slotnum)
	{
		partsSlot[slotnum].texture = partsSlotTextureNormal[slotnum];
	}
	public void levelUnlock()
	{
		// One-way: nothing in this class locks the slot again.
		lockIcon.active = false;
	}

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}
}
