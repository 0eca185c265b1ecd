/*
 * Loads game data from XML text assets in Resources and builds a fresh save. assignitem must run
 * before getItemCount, getSDItem or DefaultItem.defaultSaveData, because those read the
 * deserialized item tables and ranking constants. defaultSaveData sets the starting currencies and
 * counters and builds the purchase flags for each item of part types 0 to 7. It also marks only
 * the first building as owned and creates three tracks of three placeholder scores.
 * defaultSDCarComponent builds empty car slots with eight part entries each.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AssignItem : MonoBehaviour {
	
	/// <summary>
	/// Awake sets this field, but the sharedInstance property below does not read it; it returns
	/// MainClass's assignItem instead.
	/// </summary>
	public static AssignItem _sharedInstance;
	
	public SDItemComponent[] loaditem;
	public SDWheelComponent loadwheel;
	public MarketingConstant marketingConst;
	public LevelConstant levelConst;
	public BuildingConstant buildingConstant;
	public RankingConstant rankingConst;
	
	public static AssignItem sharedInstance {
		get { return MainClass.sharedInstance.assignItem; }
	}
	
	public void Awake(){
		_sharedInstance = this;
	}
	
	public void assignitem(){
		// Nine tables are loaded from XML/type0 to XML/type8. A CarPartType value cast to int
		// indexes them.
		int itemTypeCount = 9;
		
		loaditem = new SDItemComponent[itemTypeCount];
		
		for (int i=0; i<itemTypeCount; i++){
			// If the asset is missing, Resources.Load returns null and reading .text throws.
			TextAsset txtAsset = (TextAsset)Resources.Load( "XML/type"+i );
			loaditem[i] = XMLSerializer.DeserializeObjectFromText<SDItemComponent>(txtAsset.text);
		}
		TextAsset txtWheelAsset = (TextAsset)Resources.Load( "XML/wheel" );
		loadwheel = XMLSerializer.DeserializeObjectFromText<SDWheelComponent>(txtWheelAsset.text);
		
		TextAsset txtMarketingAsset = (TextAsset)Resources.Load( "XML/marketing" );
		marketingConst = XMLSerializer.DeserializeObjectFromText<MarketingConstant>(txtMarketingAsset.text);
		
		TextAsset txtLevelAsset = (TextAsset)Resources.Load( "XML/level" );
		levelConst = XMLSerializer.DeserializeObjectFromText<LevelConstant>(txtLevelAsset.text);
		
		
		TextAsset txtRankingAsset = (TextAsset)Resources.Load( "XML/ranking" );
		rankingConst = XMLSerializer.DeserializeObjectFromText<RankingConstant>(txtRankingAsset.text);
		
		TextAsset txtBuildingAsset = (TextAsset)Resources.Load( "XML/building" );
		buildingConstant = XMLSerializer.DeserializeObjectFromText<BuildingConstant>(txtBuildingAsset.text);
	}
	
	public int getItemCount(CarPartType cpt) {
		return loaditem[(int)cpt].components.Count;
	}
	
	public SDItem getSDItem(CarPartType cpt, int itemIndex) {
		return loaditem[(int)cpt].components[itemIndex];
	}
}

public class BuildingConstant {
	public BuildingModelConstant[] buildingModelConstants;	
}

public class BuildingModelConstant {
	public string uiPath;
	public string prefabPath;
	public int coin;
	public int carPoint;
	public int itemExp;
}

public class DefaultItem{
	public DefaultItem(){}	
	public static SaveData defaultSaveData() {
		MainClass mainClass = MainClass.sharedInstance;
		AssignItem assignItem = mainClass.assignItem;
		SaveData sd = new SaveData();
		
		sd.userName = string.Empty;
		
		sd.carPoint = 400;
		
		sd.coins = 1985;		
		
		sd.playerLevel=1;
		sd.playerExp = 0;
		
		sd.oil = 100;
		sd.damage = 100;
		sd.ownCarSlot = 8;
		
		// Reads index 79, so the ranking table needs at least 80 entries.
		sd.rankingExp = assignItem.rankingConst.rankingBonuses[79].expRequired;
		
		sd.previousYearMarketingEarn = 0;
		
		sd.annualMarketingIncome = 0;
		sd.annualRacingIncome = 0;
		sd.annualMarketingCost = 0;
		
		sd.previousGameTime = 0;
		
		sd.totalCoin = 0;
		sd.totalSales = 0;
		sd.totalUnitsSold = 0;
		
		sd.previousYearRanking = 80;
		sd.previousYearSales = 0;
		sd.previousYearUnits = 0;
		sd.previousYearEmployees = 48;
		
		sd.totalPlayRace = 0;
		
		// Part status is built only for part types 0 to 7, although assignitem loads nine tables.
		SDCarPartStatus[] carPartStatus = new SDCarPartStatus[8];
		for(int i=0;i< carPartStatus.Length;i++)
		{
			int itemCount = mainClass.assignItem.getItemCount((CarPartType)i);
			carPartStatus[i] = new SDCarPartStatus();
			
			SDCarItemStatus[] carItemStatus = new SDCarItemStatus[itemCount];
			
			for(int j=0;j<itemCount;j++)
			{
				SDItem sdItem = mainClass.assignItem.getSDItem((CarPartType)i, j);
				SDCarItemStatus itemStatus = new SDCarItemStatus();
				
				// Items that cost 0 car points start as purchased.
				itemStatus.isPurchased = (sdItem.carPoint == 0)? true: false;
				
				bool[] isColorPurchasedArray = new bool[MainClass.colors.Length];
				for(int k=0;k<MainClass.colors.Length;k++)
				{
					isColorPurchasedArray[k] = false;
				}
				itemStatus.isColorPurchasedArray = isColorPurchasedArray;
				
				itemStatus.previousColor = sdItem.defaultColor;
				
				bool[] isTexturePurchasedArray = new bool[sdItem.textures.Count];
				for(int k=0; k<sdItem.textures.Count; k++)
				{
					isTexturePurchasedArray[k] = false;
				}
				itemStatus.isTexturePurchasedArray = isTexturePurchasedArray;
				
				// previousTexture starts at -1, while previousColor starts at the item's default
				// color.
				itemStatus.previousTexture = -1;
				
				carItemStatus[j] = itemStatus;
			}
			
			
			
			carPartStatus[i].carItemStatusArray = carItemStatus;
		}
		sd.carPartStatusArray = carPartStatus;
				
		sd.totalMarketingCount = 0;
		
		int[] chosen = new int[mainClass.marketingChoiceCount()];
		for(int i = 0; i<chosen.Length; i++)
		{
			// Every marketing choice starts at -1; the end-time array keeps DateTime's default
			// value.
			chosen[i] = -1;
		}
		sd.marketingChoiceCarIndexes = chosen;
		
		sd.marketingChoiceEndTime = new DateTime[mainClass.marketingChoiceCount()];
		
		sd.currentBuildingIndex = 0;

		int buildingCount = mainClass.buildingCount();
		sd.buildingStatus = new SDBuildingStatus[buildingCount];
		
		for (int i=0;i<buildingCount;i++) {
			sd.buildingStatus[i] = new SDBuildingStatus();
			sd.buildingStatus[i].isPurchased = false;
		}
		
		// Only the first building starts as owned, so buildingCount must be at least 1 or this
		// line throws.
		sd.buildingStatus[0].isPurchased = true;	
		
		// Three tracks with three records each, all with time 0, which TopScore3D.show displays as
		// dashes.
		List<TopScoreRecord>[] newTopScoreRecordArray = new List<TopScoreRecord>[3];
		for(int i=0; i<newTopScoreRecordArray.Length; i++)
		{
			newTopScoreRecordArray[i] = new List<TopScoreRecord>();
			
			for(int j=0; j<3; j++)
			{
				newTopScoreRecordArray[i].Add(new TopScoreRecord("--------------------",0));
			}
		}
		
		sd.topScoreRecordArray = newTopScoreRecordArray;
		
		// The default color of the first body item is marked as bought. defaultColor is used as an
		// index into the color flags, so it must be below MainClass.colors.Length.
		sd.carPartStatusArray[(int)CarPartType.Body].carItemStatusArray[0].isColorPurchasedArray[assignItem.getSDItem(CarPartType.Body, 0).defaultColor] = true;
		return sd;
	}
	
	public static SDCarComponent defaultSDCarComponent() {
		SDCarComponent sdcarcomponent = new SDCarComponent();
		
		SDCarPart[] sdcarpart = new SDCarPart[MainClass.slotCountMax()];
		// Each of the slotCountMax slots gets eight entries: itemID and textureIndex start at -1,
		// and slotIndex and colorIndex start at 0.
		for (int i=0;i<MainClass.slotCountMax();i++) {
			sdcarpart[i] = new SDCarPart();
			
			sdcarpart[i].itemID = new int[8];
			sdcarpart[i].slotIndex = new int[8];
			sdcarpart[i].colorIndex = new int[8];
			sdcarpart[i].textureIndex = new int[8];
			sdcarpart[i].carName = string.Empty;
			
			for (int j=0;j<8;j++) {
				sdcarpart[i].itemID[j] = -1;
				sdcarpart[i].slotIndex[j] = 0;
				sdcarpart[i].colorIndex[j] = 0;
				sdcarpart[i].textureIndex[j] = -1;
			}
		}
		
		sdcarcomponent.sdcarpart = sdcarpart;	
		
		return sdcarcomponent;
	}

}

public class LevelBonusConstant {
	public int expRequired;
	public int coins;
	public int carPoint;
}

public class LevelConstant {
	public LevelBonusConstant[] levelBonuses;
}
