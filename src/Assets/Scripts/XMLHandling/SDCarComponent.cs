/// <summary>
/// Wraps an array of car part records in one object.
/// </summary>
public class SDCarComponent
{
	public SDCarPart[] sdcarpart;
}
