/*
 * Changes the look of an item button made of mesh renderers. It swaps the _MainTex texture on the
 * background, icon and part-slot renderers and toggles the price icons, price texts and lock icon.
 * Callers drive every change, since Start and Update do nothing.
 */
using UnityEngine;

public class CarItemButton : MonoBehaviour 
{
	public GameObject icon;
	public GameObject lockIcon;
	public GameObject[] partsSlot;
	public GameObject iconBackground;
	public Texture2D[] partsSlotTextureActive;
	public Texture2D[] partsSlotTextureNormal;
	public Texture backgroundTextureOn;
	public Texture backgroundTextureOff;
	public TextMesh coinText;
	public TextMesh cpText;
	public GameObject coinIcon;
	public GameObject cpIcon;
	
	public CarItemButton()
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
	/// <summary>
	/// Hides the coin text too, but enableCoinIcon turns on only the icon and leaves the text
	/// inactive.
	/// </summary>
	public void disableCoinIcon()
	{
		coinIcon.SetActiveRecursively(false);
		coinText.gameObject.SetActiveRecursively(false);
	}
	public void enableCPIcon()
	{
		cpIcon.SetActiveRecursively(true);
	}
	/// <summary>
	/// Same pattern for CP: the text is hidden with the icon, but enableCPIcon does not show it
	/// again.
	/// </summary>
	public void disableCPIcon()
	{
		cpIcon.SetActiveRecursively(false);
		cpText.gameObject.SetActiveRecursively(false);
	}
	
	public void enabledIcon()
	{
		iconBackground.renderer.material.SetTexture("_MainTex", backgroundTextureOn);
	}
	public void disabledIcon()
	{
		iconBackground.renderer.material.SetTexture("_MainTex", backgroundTextureOff);
	}
	/// <summary>
	/// slotnum indexes partsSlot and both texture arrays at once, so each must have more than
	/// slotnum entries; e.g. slot 2 needs three entries in each.
	/// </summary>
	public void enabledNum(int  slotnum)
	{
		partsSlot[slotnum].renderer.material.SetTexture("_MainTex", partsSlotTextureActive[slotnum]);
	}
	public void disabledNum(int  slotnum)
	{
		partsSlot[slotnum].renderer.material.SetTexture("_MainTex", partsSlotTextureNormal[slotnum]);
	}
	public void levelUnlock()
	{
		// One-way: nothing in this class locks the button again.
		lockIcon.active = false;
	}
	public void setIcon (Texture2D texture) {
		icon.renderer.material.SetTexture("_MainTex", texture);
	}

	void Start () {
	}

	void Update () {
	}
}
