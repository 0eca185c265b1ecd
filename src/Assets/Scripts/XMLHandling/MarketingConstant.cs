/// <summary>
/// Plain data for marketing plans, each with coin and car-point costs, a duration, three
/// coefficients, a required level and a description.
/// </summary>
public class MarketingConstant
{
	public MarketingPlanConstant[] plans;
}

public class MarketingPlanConstant
{
	public string name = null;
	public int coin = 0;
	public int carPoint = 0;
	public int hour = 0;
	public int min = 0;
	public int sec = 0;
	public float powerCoef = 0;
	public float creativityCoef = 0;
	public float appearanceCoef = 0;
	public int levelRequired = 0;
	public int gainFactor = 0;
	public string descriptions = null;
}
