/// <summary>
/// Names a car and holds arrays of item IDs and slot, color and texture indexes.
/// </summary>
public class SDCarPart
{
	public string carName;
	public int[] itemID;
	public int[] slotIndex;
	public int[] colorIndex;
	public int[] textureIndex;
}
