/// <summary>
/// Stores whether a building has been purchased, as one flag.
/// </summary>
public class SDBuildingStatus
{
	public bool isPurchased;
}
