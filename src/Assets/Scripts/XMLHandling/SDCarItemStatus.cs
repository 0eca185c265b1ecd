/// <summary>
/// Purchase flags for an item, its colors and textures, plus last choices.
/// </summary>
public class SDCarItemStatus
{
	public bool isPurchased;

	public bool[] isColorPurchasedArray;
	public int previousColor;

	public bool[] isTexturePurchasedArray;
	public int previousTexture;
}
