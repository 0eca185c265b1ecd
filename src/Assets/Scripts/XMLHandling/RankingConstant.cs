/// <summary>
/// Holds ranking bonuses, each pairing required experience with an earn value.
/// </summary>
public class RankingConstant
{
	public RankingBonusConstant[] rankingBonuses;
}

public class RankingBonusConstant
{
	public int expRequired;
	public int earnValue;
}
