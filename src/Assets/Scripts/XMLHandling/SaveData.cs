/*
 * Gathers a player's saved progress: name, level and experience, resources, yearly and total
 * business figures, marketing choices with end times, top score lists, the current building,
 * currencies, and purchase states for buildings and car parts.
 */
using System.Collections.Generic;
using System;

public class SaveData
{
    public string userName;

	public int playerLevel;
	
	public int playerExp;
	
	public int oil;
	
	public int damage;
	
	public int ownCarSlot;
	
	public float previousGameTime;
	
	public int annualMarketingIncome;
	
	public int annualRacingIncome;
	
	public int annualMarketingCost;
	
	public int rankingExp;
	
	public int previousYearMarketingEarn;
	
	public int previousYearSales;
	
	public int previousYearUnits;
	
	public int previousYearEmployees;
	
	public int previousYearRanking;
	
	public int totalSales;
	
	public int totalUnitsSold;
	
	public int totalMarketingCount;

	public int[] marketingChoiceCarIndexes;
	public DateTime[] marketingChoiceEndTime;

    public List<TopScoreRecord>[] topScoreRecordArray;

    public int currentBuildingIndex;

    /// <summary>
    /// Unsigned and starting at zero, so it cannot hold a negative count.
    /// </summary>
    public uint totalPlayRace = 0;
    public int totalCoin;
    public int carPoint;
    public int coins;
 public SDCarPartStatus[] carPartStatusArray;
	public SDBuildingStatus[] buildingStatus;
	
}
