/// <summary>
/// Groups the purchase status records of car items in one array.
/// </summary>
public class SDCarPartStatus
{
	public SDCarItemStatus[] carItemStatusArray;
}
