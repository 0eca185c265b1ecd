/*
 * Holds the player's save data and car-slot data as a single persistent object, reads and writes
 * them as XML files, and runs the game economy: coins, car points, oil, damage, item and building
 * purchases, marketing plans, player levels and annual ranking figures. The sharedInstance getter
 * creates the object from a prefab on first access, keeps it across scene loads and calls init,
 * which loads or creates the saves, then starts the SDK controllers, the shared profile bar, the
 * popup coroutine and Game Center. In-game purchases go through canIssuePurchase and then
 * issuePurchase, which takes the currency, applies the effect and saves. A coroutine polls once a
 * second in the listed scenes for finished marketing plans, level-ups and pending tap points, and
 * the popup OK button releases the next check. Play time is rebuilt each frame from Time.time and
 * stored on pause and quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

public class MainClass : MonoBehaviour {
	public const int TOTAL_LAP = 3;
	/// <summary>
	/// Cap on the length of each lap's record list; setTopScoreRecord drops the slowest entry once
	/// a list grows past it.
	/// </summary>
	public const int TOTAL_RECORD_PER_LAP = 3;

	public delegate void LevelUpEventHandler(int currentLevel);
	/// <summary>
	/// Raised by checkLevelUpPopup with the new level before the level is stored. The event is
	/// static, so subscribers stay attached whichever instance raises it.
	/// </summary>
	public static event LevelUpEventHandler OnLevelUp;
    /// <summary>
    /// Filled by the sharedInstance getter. While it is null, the next access to sharedInstance
    /// builds a new global object.
    /// </summary>
    public static MainClass _sharedInstance;
	public CheckType checkType;
	public AssignItem assignItem;
	public SaveData currentSaveData;
	public SDCarComponent currentSdcarcomponent;
	public int currentSlot;
	/// <summary>
	/// Cache for the colors property; null until the first read parses the color table.
	/// </summary>
	public static Color[] _colors = null;
	public static int carSlotCoinPrice = 2000;

	/// <summary>
	/// Starts at Connect. Any points reply sets it to Ready and a failed reply sets it to Fail.
	/// showTapjoyOffers opens the offer wall only when it is Ready.
	/// </summary>
	public TapjoyState tapjoyState = TapjoyState.Connect;
	/// <summary>
	/// Makes tapJoyKick show the featured app at most once for the life of this object.
	/// </summary>
	public bool isFeaturedAppShown = false;
	/// <summary>
	/// Last positive balance reported by the points poll. checkTapjoyPopup credits it as car points
	/// and then sets it back to zero.
	/// </summary>
	public int tapjoyPoints = 0;

	/// <summary>
	/// Seconds between purchase retry ticks, used as both the first delay and the repeat rate in
	/// purchaseProduct.
	/// </summary>
	public static float storeKitTimeLimit = 5.0f;
	/// <summary>
	/// Tick count at which a pending purchase is reported as failed. With 5 s and 3, ticks fall at
	/// 5 s and 10 s, which re-request the product, and at 15 s, which fails it.
	/// </summary>
	public static float storeKitTimeOutCountMax = 3.0f;
	/// <summary>
	/// Index into CurrentPlatformSetting.productIds, remembered so storeKitTimeOut can resend the
	/// same product.
	/// </summary>
	private int currentProductIndex;
	private int storeKitTimeOutCount;

    public GameObject profileBar;
    public GameObject carNameBar;
	public GameObject statusBar;
	public TextMesh _carName;
	public TextMesh carPoint;

	/// <summary>
	/// Play time in seconds. currentGameTime equals previousGameTime (loaded from the save) plus
	/// the seconds since startGameTime, and it is written back as previousGameTime on pause and
	/// quit.
	/// </summary>
	private float previousGameTime;
	private float currentGameTime;
	private int previousYear;
	private int currentYear;
	private float startGameTime;
	private float monthValue;
	private float dayValue;

	/// <summary>
	/// Length of one game year in minutes; initGameTime uses yearValue*60 seconds per year, so 15
	/// gives 900 s.
	/// </summary>
	public int yearValue = 15;

	#region popup
	/// <summary>
	/// Scene names, filled in initPopup, in which loading the scene turns on the automatic popup
	/// checks.
	/// </summary>
	List<string> scenesWithAutoCheckPopup = new List<string>();
	
	/// <summary>
	/// Set true by popupOnLevelWasLoaded for the listed scenes and false by onLoadLevelStart, so no
	/// checks run while a scene is loading.
	/// </summary>
	public bool shouldAutoCheckPopup = false;
	/// <summary>
	/// True while a popup raised by checkPopup is open. It blocks the polling loop until
	/// Popup3D_OkBtn_Clicked clears it.
	/// </summary>
	private bool isShowingPopup = false;

	#endregion

	/// <summary>
	/// Multipliers for the annual report: sales and units scale the year's marketing income, and
	/// employees scales the ranking distance from 100.
	/// </summary>
	public int salesValue = 5;
	public int unitsValue = 3;
	public int employeesValue = 6;
	public int annualBonusValue = 80;
	
	/// <summary>
	/// Working copies of the previous-year figures, loaded in initSaveData and written back to
	/// currentSaveData in resetAnnualReport.
	/// </summary>
	int _previousYearSales = 0;
	int _previousYearUnits = 0;
	int _previousYearRanking = 0;
	int _previousYearEmployees = 0;

	/// <summary>
	/// Running totals for the current year. Each add method updates the field and its save-data
	/// copy together, then writes the file.
	/// </summary>
	int annualMarketingIncome;
	int rankingExp;
	int previousYearMarketingEarn;
	int annualMarketingCost;
	int annualRacingIncome = 0;
	int previousRanking;	//previous year ranking
	int _ttSales = 0;
	int _ttUnitsSold = 0;
	/// <summary>
	/// Outcome picked by getAnnualNews, one case for each news text index.
	/// </summary>
	enum AnnualResult{RankingUp, RankingDown, EarnMoney, LostMoney, Idle, NullPage};
	AnnualResult annualResult = AnnualResult.Idle;
	
	/// <summary>
	/// Paired headline and body texts indexed 0 to 5, chosen by getAnnualNews in step with the
	/// AnnualResult cases.
	/// </summary>
	string[] newsInfo;
	string[] newsInfo2;
	/// <summary>
	/// Number of active marketing plans per car slot, sized slotCountMax(). It is rebuilt from the
	/// save in initSaveData and kept in step by setMarketingChoiceCarIndex;
	/// canAssignMarketingChoiceToCar limits each slot to marketingPlanCountForSlotMax.
	/// </summary>
	int[] marketingPlanCountForSlot;
	#region game center
	public enum GameCenterLeaderboardType {
		GameCenterLeaderboardType_HighestScore,
		GameCenterLeaderboardType_createACar3D_RacingTrackType_1,
		GameCenterLeaderboardType_createACar3D_RacingTrackType_2,
		GameCenterLeaderboardType_createACar3D_RacingTrackType_3
	};
	/// <summary>
	/// Filled by the Game Center categoriesLoaded callback on iPhone only; stays null on other
	/// platforms.
	/// </summary>
	List<GameCenterLeaderboard> leaderboards;
	#endregion

	public enum TapjoyState {
		Connect,
		Ready,
		Fail
	};

	/// <summary>
	/// On first access, instantiates "prefab/GlobalScript", takes its MainClass, CheckType and
	/// AssignItem components, and keeps the object alive across scene loads. _sharedInstance is
	/// assigned before init runs, so any code reached from init that reads sharedInstance gets this
	/// object rather than creating a second prefab.
	/// </summary>
	public static MainClass sharedInstance{
		get{
			if(_sharedInstance==null) 
			{
				GameObject g = (GameObject) Instantiate (Resources.Load ("prefab/GlobalScript"));
				_sharedInstance = g.GetComponent<MainClass>();
				_sharedInstance.checkType=g.GetComponent<CheckType>();
				_sharedInstance.assignItem=g.GetComponent<AssignItem>();
				
				DontDestroyOnLoad(g);
				_sharedInstance.init();
			}
			return _sharedInstance;
		}
		
	}

	/// <summary>
	/// Order matters here. initSaveData must run before initSharedUI, because updateProfileBar and
	/// initGameTime read currentSaveData. OnLevelWasLoaded is called directly so the scene that is
	/// active when the object is created also gets its popup flag set.
	/// </summary>
	public void init()
	{
		registerListeners ();
		
		initResolution();
		initSaveData ();
		initFlurry ();
		initTapJoy ();
		initStoreKit ();
		initSharedUI ();
		initPopup ();
		initGameCenter ();
		hideProfileBar ();
		OnLevelWasLoaded ();
	}

	/// <summary>
	/// Resolution adaptation in GUI3D is turned on for Android only and off everywhere else.
	/// </summary>
	void initResolution() {
		if (CurrentPlatformSetting.currentPlatform == Platform.Android) {
			GUI3D.UseResolutionAdaptation = true;
		} else {
			GUI3D.UseResolutionAdaptation = false;
		}
	}
	
	void initFlurry()
	{
		FlurryController.onStartSession();
	}

	/// <summary>
	/// Each subscription added here is removed again in removeListeners.
	/// </summary>
	void registerListeners()
	{
		LoadScene.LoadLevelStart += onLoadLevelStart;
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}

	void removeListeners()
	{
		LoadScene.LoadLevelStart -= onLoadLevelStart;
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}

	/// <summary>
	/// Stops automatic popup checks as soon as a scene load begins; popupOnLevelWasLoaded turns
	/// them back on if the new scene is in the list.
	/// </summary>
	void onLoadLevelStart()
	{
		Debug.Log ("MainClass::onLoadLevelStart()");
		shouldAutoCheckPopup = false;
	}
	
	/// <summary>
	/// Recomputes play time every frame so that pause and quit save the current value. The Escape
	/// key opens a native alert, and its answer arrives through alertButtonClickedEvent.
	/// </summary>
	protected void Update() {
		currentGameTime = previousGameTime + Time.time - startGameTime;
		if (Input.GetKeyUp (KeyCode.Escape)) {
			EtceteraAndroid.showAlert("Quit", "Are you sure you want to quit?",  "Quit", "Cancel");
		}
	}
	
	/// <summary>
	/// Only the "Quit" button text acts; "Cancel" and any other text are ignored.
	/// </summary>
	private void alertButtonClickedEvent( string buttonText ) {
		if(buttonText == "Quit") {
			StartCoroutine("quitGame");
		}
	}
	
	/// <summary>
	/// Calls OnApplicationQuit itself to store play time, save, end the analytics session and stop
	/// billing, then waits one frame before killing the process, since killing skips Unity's normal
	/// quit message.
	/// </summary>
	IEnumerator quitGame() {
		OnApplicationQuit();
		yield return null;
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}

	/// <summary>
	/// Also called directly from init. Besides setting the popup flag, it clears
	/// MarketingViewController.IsInCancelInstantAttempt on every scene change.
	/// </summary>
	public void OnLevelWasLoaded()
	{
		Debug.Log ("MainClass::OnLevelWasLoaded()");
		popupOnLevelWasLoaded ();
		MarketingViewController.IsInCancelInstantAttempt = false;
	}

	/// <summary>
	/// On first read, parses text/colordata: one color per line, made of tab-separated red, green
	/// and blue floats, with alpha fixed at 1. Each line, the last one included, must hold at least
	/// three numeric fields, because every line is parsed with no checks.
	/// </summary>
	public static Color[] colors{
		get{
			if(_colors==null) 
			{
				TextAsset data = (TextAsset) Resources.Load("text/colordata");
				string[] lines = data.text.Split(new Char[] {'\n'});
				_colors = new Color[lines.Length];
				for(int i=0;i<lines.Length;i++) 
				{
					string[] parts = lines[i].Split(new Char[] {'\t'});
					_colors[i] = new Color(float.Parse(parts[0]),float.Parse(parts[1]),float.Parse(parts[2]),1.0f);
				}
			}
			return _colors;
		}
	}
	

	public SDItem getSDItem(CarPartType cpt,int itemIndex)
	{
		return AssignItem.sharedInstance.getSDItem(cpt,itemIndex);
	}

    public bool isPlayerCreated()
    {
        // resetGame sets userName back to an empty string, so this returns false again after a
        // reset.
        return currentSaveData.userName != string.Empty;
    }

	public string getCarNameAt(int slot)
	{
		return currentSdcarcomponent.sdcarpart[slot].carName;
	}

	/// <summary>
	/// The Body item ID serves as the car template; -1 marks an empty slot.
	/// </summary>
	public int getTemplateIndexAt(int slot)
	{
        return currentSdcarcomponent.sdcarpart[slot].itemID[(int)CarPartType.Body];
	}

	/// <summary>
	/// Counts only the first ownCarSlot slots, treating a slot as used when its Body ID is not -1.
	/// </summary>
	public int getNumSlotsUsed(){
		int total = 0;
		for (int i=0; i<currentSaveData.ownCarSlot; ++i) {
			if(currentSdcarcomponent.sdcarpart[i].itemID[(int)CarPartType.Body] !=-1 )
				++total;
		}
		return total;
	}

	public int getItemIndexAt(int slot,CarPartType cpt)
	{
		return currentSdcarcomponent.sdcarpart[slot].itemID[(int)cpt];

	}
	
	public int getItemPlaceIndexAt(int slot,CarPartType cpt)
	{
		return currentSdcarcomponent.sdcarpart[slot].slotIndex[(int)cpt];
	}

	public bool isItemPurchased(CarPartType cpt,int itemIndex)
	{
		// An item index of -1 means "no item" and always counts as owned.
		if(itemIndex == -1) return true;
		return currentSaveData.carPartStatusArray[(int)cpt].carItemStatusArray[itemIndex].isPurchased;
	}

	public bool isColorPurchased(CarPartType cpt,int itemIndex, int colorIndex)
	{	

		return currentSaveData.carPartStatusArray[(int)cpt].carItemStatusArray[itemIndex].isColorPurchasedArray[colorIndex];
	}


    public int getPreviousColor(CarPartType cpt, int itemIndex)
    {
        return currentSaveData.carPartStatusArray[(int)cpt].carItemStatusArray[itemIndex].previousColor;
    }

	public bool isTexturePurchased(CarPartType cpt,int itemIndex, int textureIndex)
	{
		// A texture index of -1 means "no texture" and always counts as owned.
		if (textureIndex == -1) return true; 
		
		return currentSaveData.carPartStatusArray[(int)cpt].carItemStatusArray[itemIndex].isTexturePurchasedArray[textureIndex];
	}

	public int getPreviousTexture(CarPartType cpt, int itemIndex)
	{
		return currentSaveData.carPartStatusArray[(int)cpt].carItemStatusArray[itemIndex].previousTexture;
	}

    public void setPreviousColor(CarPartType cpt, int itemIndex, int colorIndex)
    {
        currentSaveData.carPartStatusArray[(int)cpt].carItemStatusArray[itemIndex].previousColor = colorIndex;
    }

	public void setPreviousTexture(CarPartType cpt, int itemIndex, int textureIndex)
	{
		currentSaveData.carPartStatusArray[(int)cpt].carItemStatusArray[itemIndex].previousTexture = textureIndex;
	}

	/// <summary>
	/// Adds the record, sorts the list with sortScoreRecord and trims it back to
	/// TOTAL_RECORD_PER_LAP. For example, [40, 45, 50] plus 42 sorts to [40, 42, 45, 50] and then
	/// drops 50. One removal is enough while lists never hold more than the cap before the add. A
	/// lapIndex past the array is ignored.
	/// </summary>
	public void setTopScoreRecord(int lapIndex, TopScoreRecord newRecord) {
		if(lapIndex < currentSaveData.topScoreRecordArray.Length) {
			List<TopScoreRecord> topScoreRecordList = currentSaveData.topScoreRecordArray[lapIndex];
			topScoreRecordList.Add(newRecord);
			topScoreRecordList.Sort(sortScoreRecord);

			if(topScoreRecordList.Count > TOTAL_RECORD_PER_LAP) {
				topScoreRecordList.RemoveAt(topScoreRecordList.Count-1);
			}
		}
	}

	/// <summary>
	/// Returns the stored list itself, so changes made by the caller change the save data. Returns
	/// null for an index past the array.
	/// </summary>
	public List<TopScoreRecord> getTopScoreList(int lapIndex) {
		if(lapIndex < currentSaveData.topScoreRecordArray.Length) {
			return currentSaveData.topScoreRecordArray[lapIndex];
		} else {
			Debug.Log("lapIndex > listIndex "+lapIndex+" "+(currentSaveData.topScoreRecordArray.Length-1));
			return null;
		}
	}
	
	/// <summary>
	/// Times under 0.01 count as empty entries (resetGame writes 0) and sort after every real time;
	/// real times sort in ascending order. For example, [0, 30.2, 28.1] becomes [28.1, 30.2, 0].
	/// </summary>
	private int sortScoreRecord(TopScoreRecord topScoreRecord1, TopScoreRecord topScoreRecord2) {
		if (topScoreRecord1.time < 0.01f && topScoreRecord2.time < 0.01f) {
			return 0;
		} else if (topScoreRecord2.time < 0.01f) {
			return -1;
		} else if (topScoreRecord1.time < 0.01f) {
			return 1;
		} else {
			return topScoreRecord1.time.CompareTo(topScoreRecord2.time);	
		}
	}
	
	/// <summary>
	/// Returns null for an empty slot. Otherwise it builds the car from the Body template and
	/// applies item, position, color and texture for each of the 8 part positions whose ID is not
	/// -1. Position i is cast to CarPartType, so the enum order must match the array order.
	/// </summary>
	public CarObject getCarAt(int slot)
	{
		CarObject car = null;
        int templateID = getTemplateIndexAt(slot);
		if(templateID != -1) {
			car = CarFactory.createNormalCar(templateID);
			for(int i=0;i<8;i++) {
				SDCarPart sdcarpart = currentSdcarcomponent.sdcarpart[slot];
				int itemID = currentSdcarcomponent.sdcarpart[slot].itemID[i];
				if(itemID != -1) {
					car.setItem((CarPartType)i ,itemID, sdcarpart.slotIndex[i]);
					car.setItemColor((CarPartType)i,sdcarpart.colorIndex[i]);
					Debug.Log("get car at color:"+(CarPartType)i+" "+sdcarpart.colorIndex[i]);
					car.setItemTexture((CarPartType)i,sdcarpart.textureIndex[i]);
				}
			}
		}
		
		return car;
	}

	public CarObject getCurrentCar()
	{
		return getCarAt(currentSlot);
	}

	public bool isCarSlotEmpty(int slotIndex)
	{
        return currentSdcarcomponent.sdcarpart[slotIndex].itemID[(int)CarPartType.Body] < 0;
	}

	/// <summary>
	/// Looks only at the first ownCarSlot slots; returns true when ownCarSlot is 0.
	/// </summary>
	public bool areAllCarSlotsEmpty() {
		for(int i=0; i<currentSaveData.ownCarSlot; ++i) {
			if(!isCarSlotEmpty(i)) {
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// The item tables are built first. If savedata.xml is missing, both defaults are created and
	/// saved; otherwise both files are read, which assumes cardata.xml exists whenever savedata.xml
	/// does. The annual mirrors are then copied out, and the per-slot plan counts are rebuilt by
	/// counting every plan that has a car index.
	/// </summary>
	private void initSaveData()
	{

		AssignItem.sharedInstance.assignitem();
		CheckType.sharedInstance.initData();
		
		if(!File.Exists(documentDirectory()+"savedata.xml"))
		{
			currentSaveData =  DefaultItem.defaultSaveData();
			currentSdcarcomponent = DefaultItem.defaultSDCarComponent();
			saveAll();
		}
		else
		{
			currentSaveData=XMLSerializer.DeserializeObject<SaveData>(documentDirectory()+"savedata.xml");
			currentSdcarcomponent=XMLSerializer.DeserializeObject<SDCarComponent>(documentDirectory()+"cardata.xml");
		}
		_previousYearSales = currentSaveData.previousYearSales;
		_previousYearUnits = currentSaveData.previousYearUnits;
		_previousYearRanking = currentSaveData.previousYearRanking;
		_previousYearEmployees = currentSaveData.previousYearEmployees;
		rankingExp = currentSaveData.rankingExp;
		_ttSales = currentSaveData.totalSales;
		_ttUnitsSold = currentSaveData.totalUnitsSold;
		annualMarketingIncome = currentSaveData.annualMarketingIncome;
		annualRacingIncome = currentSaveData.annualRacingIncome;
		annualMarketingCost = currentSaveData.annualMarketingCost;
		marketingPlanCountForSlot = new int[slotCountMax()];
		for(int mct = 0; mct < marketingChoiceCount(); mct++)
			if(getMarketingChoiceCarIndex(mct) != -1)
				marketingPlanCountForSlot[getMarketingChoiceCarIndex(mct)]++;
	}

	/// <summary>
	/// Every save method also refreshes the profile bar, so the displayed car points match what was
	/// stored.
	/// </summary>
	public void saveUserDataFile() {
		XMLSerializer.SerializeObject(currentSaveData,documentDirectory()+"savedata.xml");
		updateProfileBar ();
	}

	public void saveCarsDataFile() {
		XMLSerializer.SerializeObject(currentSdcarcomponent,documentDirectory()+"cardata.xml");
		updateProfileBar ();
	}

	public void saveAll() {
		XMLSerializer.SerializeObject(currentSaveData,documentDirectory()+"savedata.xml");
		XMLSerializer.SerializeObject(currentSdcarcomponent,documentDirectory()+"cardata.xml");
		updateProfileBar ();
	}
	
	public void savePlayerName(string playername) {
		currentSaveData.userName = playername;
		saveUserDataFile ();
	}
	
	/// <summary>
	/// Does not save or check for a level-up; the popup loop notices the new experience through
	/// checkLevelUpPopup.
	/// </summary>
	public void addPlayerExp(int playerExp) {
		currentSaveData.playerExp += playerExp;
		updateProfileBar ();
	}
	
	public void saveCarName(int slotIndex, string name)
	{
        currentSdcarcomponent.sdcarpart[slotIndex].carName = name;
		
		saveCarsDataFile ();
	}
	
	/// <summary>
	/// Copies all 8 part positions into the slot. When a part ID is -1, only the ID is written and
	/// the other arrays keep their old values. This does not write the file; the caller saves
	/// separately.
	/// </summary>
	public void savecar(int usingSlot,CarObject carobject) 
	{
		for(int i = 0; i < 8; i++) {
			int itemIndex = carobject.itemIndexes[i];
            currentSdcarcomponent.sdcarpart[usingSlot].itemID[i] = itemIndex;
            if(itemIndex != -1)
			{
                SDCarPart sdcarpart = currentSdcarcomponent.sdcarpart[usingSlot];
                sdcarpart.slotIndex[i] = carobject.itemPlaceIndexes[i];
                sdcarpart.colorIndex[i] = carobject.itemColorIndexes[i];
                sdcarpart.textureIndex[i] = carobject.itemTextures[i];
			}
		}
	}

	/// <summary>
	/// Ignores an out-of-range slot. Clearing also cancels the slot's marketing plans. Those
	/// indexes live in currentSaveData, so they reach disk with the next user-data save, while this
	/// call writes only cardata.xml.
	/// </summary>
	public void delcar(int usingSlot) 
	{
		if (usingSlot < currentSdcarcomponent.sdcarpart.Length) {
            SDCarPart sdcarpart = currentSdcarcomponent.sdcarpart[usingSlot];
            sdcarpart.carName = string.Empty;
			
			for(int i = 0; i < 8; i++) {
                sdcarpart.itemID[i] = -1;
                sdcarpart.slotIndex[i] = -1;
                sdcarpart.textureIndex[i] = -1;
			}

			cancelMarketingForCar (usingSlot);
			
			saveCarsDataFile ();
		}
	}

    /// <summary>
    /// Returns false and leaves the balance unchanged when it is too low.
    /// </summary>
    public bool useCarPoint(int carPoint)
    {
        if (currentSaveData.carPoint < carPoint) return false;
		
        currentSaveData.carPoint -= carPoint;
        return true;
    }
	
	public void addCarPoint(int carPoint)
	{
		currentSaveData.carPoint += carPoint;
	}

    public bool useCoins(int coins)
    {
        if (currentSaveData.coins < coins) return false;
		
        currentSaveData.coins -= coins;
        return true;
    }

	/// <summary>
	/// Also adds to totalCoin, the lifetime total, which only resetGame clears.
	/// </summary>
	public void addCoins(int coins)
	{
		currentSaveData.totalCoin += coins;
        currentSaveData.coins += coins;
	}

	public void useOil(int oil){
		currentSaveData.oil -= oil;
	}

	/// <summary>
	/// Oil and damage both use 100 as the full value. Refuel and repair set exactly 100, and the
	/// isFull and isNoDamage checks compare against exactly 100.
	/// </summary>
	public void refuelOil()
	{
		currentSaveData.oil = 100;
	}

	public bool isFullOil(){
		return currentSaveData.oil == 100;
	}

	/// <summary>
	/// damage works as remaining condition, counting down from 100; repairDamage restores it to
	/// 100.
	/// </summary>
	public void playDamage(int damage){
		currentSaveData.damage -= damage;
	}

	public void repairDamage()
	{
		currentSaveData.damage = 100;
	}

	public bool isNoDamage(){
		return currentSaveData.damage == 100;
	}

	/// <summary>
	/// Marks the item, the given color and, unless textureIndex is -1, the given texture as
	/// purchased. colorIndex has no -1 case, so it must be a valid index.
	/// </summary>
	public void boughtItem(CarPartType cpt , int itemindex, int colorIndex, int textureIndex)
	{
		SDItem sditem = assignItem.getSDItem(cpt, itemindex);
        SDCarItemStatus sdcarstatus = currentSaveData.carPartStatusArray[(int)cpt].carItemStatusArray[itemindex];
		if(!sdcarstatus.isPurchased){
			sdcarstatus.isPurchased = true;
		}
		
        currentSaveData.carPartStatusArray[(int)cpt].carItemStatusArray[itemindex].isColorPurchasedArray[colorIndex] = true;
		
		if(textureIndex != -1)
		{
            currentSaveData.carPartStatusArray[(int)cpt].carItemStatusArray[itemindex].isTexturePurchasedArray[textureIndex] = true;
		}

	}

    /// <summary>
    /// On iPhone, strips "/Data" (5 characters) and then the last path segment from dataPath, and
    /// appends /Documents/. For example, ".../X/App.app/Data" becomes ".../X/Documents/". On
    /// Android it uses persistentDataPath. On other platforms it returns an empty string, so the
    /// files resolve against the working directory.
    /// </summary>
    public string documentDirectory()
    {
        string sDocumentDirectory = string.Empty;
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sDocumentDirectory = Application.dataPath.Substring(0,Application.dataPath.Length-5);
            sDocumentDirectory = sDocumentDirectory.Substring(0,sDocumentDirectory.LastIndexOf("/"));
            sDocumentDirectory+="/Documents/";
        }
        else if(Application.platform == RuntimePlatform.Android)
        {
            UnityEngine.Debug.Log(Application.persistentDataPath);
            sDocumentDirectory=Application.persistentDataPath+"/";
        }
        else
        {
            sDocumentDirectory=string.Empty;
        }
        return sDocumentDirectory;
    }

	/// <summary>
	/// Undoes the tutorial purchases. Body 0, Wheel 0 and Pipe 0 are refunded in coins at their
	/// item price, and each extra Body 0 color from index 1 upward is refunded in car points at
	/// colorCPPrice. For example, two extra colors give back 12 points. Color 0 stays owned, and
	/// everything is saved at the end.
	/// </summary>
	public void removeAllTutorialCarParts()
	{
        if (currentSaveData.carPartStatusArray[(int)CarPartType.Body].carItemStatusArray[0].isPurchased)
		{
            currentSaveData.carPartStatusArray[(int)CarPartType.Body].carItemStatusArray[0].isPurchased = false;
			currentSaveData.coins += getSDItem(CarPartType.Body, 0).coins;
		}

        bool[] bodyColors = currentSaveData.carPartStatusArray[(int)CarPartType.Body].carItemStatusArray[0].isColorPurchasedArray;
        for (int i = 1; i < bodyColors.Length; i++)
		{
			if(bodyColors[i])
			{
                currentSaveData.carPartStatusArray[(int)CarPartType.Body].carItemStatusArray[0].isColorPurchasedArray[i] = false;
				currentSaveData.carPoint += colorCPPrice(i);
                currentSaveData.carPartStatusArray[(int)CarPartType.Body].carItemStatusArray[0].previousColor = 0;
			}
		}
		
        if (currentSaveData.carPartStatusArray[(int)CarPartType.Wheel].carItemStatusArray[0].isPurchased)
		{
            currentSaveData.carPartStatusArray[(int)CarPartType.Wheel].carItemStatusArray[0].isPurchased = false;
			currentSaveData.coins += getSDItem(CarPartType.Wheel, 0).coins;
		}

        if (currentSaveData.carPartStatusArray[(int)CarPartType.Pipe].carItemStatusArray[0].isPurchased)
		{
            currentSaveData.carPartStatusArray[(int)CarPartType.Pipe].carItemStatusArray[0].isPurchased = false;
			currentSaveData.coins += getSDItem(CarPartType.Pipe, 0).coins;
		}

		saveAll ();
	}

	/// <summary>
	/// Race rewards are credited as car points, not coins, and are also counted as annual racing
	/// income. addAnnualRacingIncome and addPlayerExp both save, and a final save follows.
	/// </summary>
	public void minigameUpdate(int oil ,int damage ,int coin ,int exp){
		useOil (oil);
		playDamage (damage);
		addCarPoint (coin);
		addAnnualRacingIncome (coin);
		addPlayerExp (exp);
		saveUserDataFile ();
	}

	public int oilCoinPrice(){
		return 5;
	}

	public int repairDamageCoinPrice(){
		return 30;
	}

	/// <summary>
	/// Returns -1 to mean there is no coin price. canIssuePurchase refuses any transaction whose
	/// total in the chosen currency is negative.
	/// </summary>
	public int colorCoinPrice(int colorIndex)
	{
		//skip this item
		return -1;
	}
	
	public int colorCPPrice(int colorIndex)
	{
		return 6;
	}

	public int textureCoinPrice(CarPartType cpt, int itemIndex,int textureIndex)
	{
		//skip this item
		return -1;
	}

	public int textureCPPrice(CarPartType cpt, int itemIndex, int textureIndex)
	{
		return 6;
	}

	/// <summary>
	/// First checks that the effect makes sense: oil must not be full, damage must not be at 100,
	/// and a marketing plan must be assignable; car items and buildings have no check here. It then
	/// checks that the chosen currency covers a non-negative price. For example, 25 coins against a
	/// price of 30 returns false. Other currency types skip the balance check.
	/// </summary>
	public bool canIssuePurchase(InGameTransaction transaction, CurrencyType currencyType)
	{
		switch (transaction.purchaseType) {
		case PurchaseType.CarItem:
			break;
		case PurchaseType.Oil:
			if(isFullOil())return false;
			break;


		case PurchaseType.RepairDamage:
			if(isNoDamage())return false;
			break;
		case PurchaseType.Marketing:
			if(!canAssignMarketingChoiceToCar(transaction.marketingTargetCarSlot, transaction.marketingChoiceType)) {
				return false;
			}
			break;
		default:
			break;
		}
		
		switch (currencyType) {
		case CurrencyType.Coin:
			if(transaction.totalCoinPrice()<0||currentSaveData.coins<transaction.totalCoinPrice())return false;
			break;
		case CurrencyType.CarPoint:
			if(transaction.totalCPPrice()<0||currentSaveData.carPoint<transaction.totalCPPrice())return false;
			break;
		default:
			break;
		}
		
		return true;
	}
	
	/// <summary>
	/// Rechecks everything, takes the currency, applies the effect, saves and plays a sound. The
	/// currency is taken before the effect, and a failed deduction returns before anything changes.
	/// Marketing paid with coins is added to the annual marketing cost; payment in car points is
	/// not.
	/// </summary>
	public bool issuePurchase(InGameTransaction transaction, CurrencyType currencyType)
	{
		if(canIssuePurchase(transaction,currencyType) == false){
			return false;
		}
		
		switch (currencyType) {
		case CurrencyType.Coin:
			//using coin
			if(useCoins(transaction.totalCoinPrice()) == false){
				return false;
			}
			break;
		case CurrencyType.CarPoint:
			if(useCarPoint(transaction.totalCPPrice()) == false){
				return false;
			}
			break;
		default:
			break;
		}
		//puchase item
		switch (transaction.purchaseType) {
		case PurchaseType.CarItem:
			boughtItem(transaction.carPartType, transaction.carItemIndex, transaction.colorIndex, transaction.textureIndex);
			break;
		case PurchaseType.Oil:
			refuelOil();
			break;
		case PurchaseType.RepairDamage:
			repairDamage();
			break;
		case PurchaseType.Marketing:
			setMarketing(transaction.marketingTargetCarSlot, transaction.marketingChoiceType);
			if(currencyType == CurrencyType.Coin)
				addAnnualMarketingCost(transaction.totalCoinPrice());
			break;
		case PurchaseType.Building:
			buyBuilding(transaction.buildingModelType);
			break;
		default:
			break;
		}
		saveUserDataFile ();
		
		AudioController.PlayOneShot (AudioController.Sound.PurchaseItem);
		
		return true;
	}

	public int boughtItemExp(InGameTransaction transaction)
	{
		return assignItem.getSDItem(transaction.carPartType, transaction.carItemIndex).itemExp;
	}

	public int boughtBuildingExp(InGameTransaction transaction)
	{
		return assignItem.buildingConstant.buildingModelConstants[transaction.buildingModelType].itemExp;
	}

	/// <summary>
	/// Returns whether the building is already marked purchased.
	/// </summary>
	public bool isGetBuildingExp(InGameTransaction transaction)
	{
        return currentSaveData.buildingStatus[transaction.buildingModelType].isPurchased;
	}

	/// <summary>
	/// Returns whether the item is already marked purchased.
	/// </summary>
	public bool isGetItemExp(InGameTransaction transaction)
	{
		return currentSaveData.carPartStatusArray[(int)transaction.carPartType].carItemStatusArray[transaction.carItemIndex].isPurchased;
	}
	
	public void buyCarPoint(int value)
	{
		addCarPoint (value);
		updateProfileBar ();
		saveUserDataFile ();
	}

#region Tapjoy

	/// <summary>
	/// Keeps the TapjoyManager object across scenes and routes both the iOS and the Android point
	/// events into the same handlers. It then polls the balance every 10 s, starting 3 s after
	/// init.
	/// </summary>
	public void initTapJoy()
	{
		DontDestroyOnLoad (GameObject.Find ("TapjoyManager"));

		TapjoyManager.tapPointsReceived += tapPointsReceived;
		TapjoyManager.receiveTapPointsFailed += receiveTapPointsFailed;

		TapjoyAndroidManager.getUpdatePointsEvent += tapPointsReceived_android;
		TapjoyAndroidManager.getUpdatePointsFailedEvent += receiveTapPointsFailed_android;
            
		TapjoyController.init (CurrentPlatformSetting.tapjoyID, CurrentPlatformSetting.tapjoySKey);
		TapjoyController.rotateToOrientation (DeviceOrientation.LandscapeLeft);
		
		InvokeRepeating ("checkTapjoyPoint", 3, 10.0f);
	}
	
	void checkTapjoyPoint()
	{
		TapjoyController.getTapPoints ();
	}

	void tapJoyKick(){
		if (isFeaturedAppShown == false && TapjoyController.isFeaturedAppReady()) {
			TapjoyController.showFeaturedApp();
			isFeaturedAppShown = true;
		}
	}

	void tapPointsReceived_android(int count) {
		tapPointsReceived (count);
	}
	
	void receiveTapPointsFailed_android(string error) {
		receiveTapPointsFailed ();
	}

	/// <summary>
	/// Any reply marks the service Ready. A count of 0 leaves tapjoyPoints unchanged, so points
	/// still waiting to be credited are not lost.
	/// </summary>
	void tapPointsReceived(int count) {
		tapjoyState = TapjoyState.Ready;
		if(count > 0){
			tapjoyPoints=count;
		}
	}

	/// <summary>
	/// Credits the points, saves, asks the service to spend the same amount, and zeroes the local
	/// count so checkTapjoyPopup cannot credit the same value again before the next positive
	/// report.
	/// </summary>
	void resovleTapjoy()
	{

			FlurryController.LogEvent ("Tapjoy Pay Per Install/Action Done", "Points Received", tapjoyPoints.ToString());

			addCarPoint(tapjoyPoints);
			saveUserDataFile();
			
			TapjoyController.spendTapPoints(tapjoyPoints);
			
			tapjoyPoints = 0;

	}

	void receiveTapPointsFailed () {
		UnityEngine.Debug.Log ("test receiveTapPointsFailed");
		tapjoyState = TapjoyState.Fail;
	}
	
	
	public bool showTapjoyOffers() {
		FlurryController.LogEvent ("Show Tapjoy Offerwall");

		// The event is logged even when the offers do not open because the last poll did not
		// succeed.
		if (tapjoyState != TapjoyState.Ready) {
			return false;
		}
		TapjoyController.showOffers();
		return true;
	}
	
	/// <summary>
	/// Shows the reward popup with the amount first, then credits it. Returns true so checkPopup
	/// treats a popup as open.
	/// </summary>
	bool checkTapjoyPopup()
	{
		if(tapjoyPoints>0){
			Popup3DManager.GetInstance(Popup3DTemplateType.TapJoyOffer, string.Empty+tapjoyPoints);
			
			resovleTapjoy();
			return true;
		}
		return false;
	}

	#endregion


#region StoreKit

	void initStoreKit()
	{
		DontDestroyOnLoad (GameObject.Find ("StoreKitManager"));
		StoreKitController.init ();

		StoreKitManager.purchaseSuccessful += purchaseSuccessful;
		StoreKitManager.purchaseFailed += purchaseFailed;
		StoreKitManager.purchaseCancelled += purchaseCancelled;

		IABAndroidManager.purchaseSucceededEvent += purchaseSuccessful_android;
		IABAndroidManager.purchaseFailedEvent += purchaseFailed_android;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelled_android;
	}

	/// <summary>
	/// Android success carries only the product ID, so it is passed on with an empty receipt and a
	/// quantity of 1.
	/// </summary>
	void purchaseSuccessful_android( string productIdentifier) {
		purchaseSuccessful (productIdentifier, string.Empty, 1);
	}
	
	void purchaseFailed_android(string msg) {
		purchaseFailed (msg);
	}
	
	void purchaseCancelled_android() {
		purchaseCancelled (string.Empty);
	}

	public delegate void PurchaseReturnEventHandler(string result);
	/// <summary>
	/// Given an empty string on success and the message text on failure or cancel. It is invoked
	/// without a null check, so a listener must be attached before any purchase result arrives.
	/// </summary>
	public event PurchaseReturnEventHandler purchaseReturn;

	/// <summary>
	/// Stops the retry timer and finds the product's position in CurrentPlatformSetting.productIds.
	/// Indexes 0 to 3 grant 100, 210, 460 and 10000 car points. An unknown ID returns without
	/// calling purchaseReturn, and an index past 3 grants nothing but still reports success.
	/// </summary>
	void purchaseSuccessful(string productIdentifier,string receipt,int quantity)
	{
		CancelInvoke ("storeKitTimeOut");
		
		int productIndex = -1;
		for (int i=0; i<CurrentPlatformSetting.productIds.Length; i++) {
			if(CurrentPlatformSetting.productIds[i] == productIdentifier) {
				productIndex = i;
				break;
			}
		}
		
		if(productIndex == -1)
		{
			Debug.Log("wrong product id recieved:"+productIdentifier);
			return;
		}
		switch(productIndex)
		{
		case 0:
			buyCarPoint(100);
			break;
		case 1:
			buyCarPoint(210);
			break;
		case 2:
			buyCarPoint(460);
			break;
		case 3:
			buyCarPoint(10000);
			break;
		default:
			break;
		}

		purchaseReturn (string.Empty);
		FlurryController.LogEvent ("In-App Purchase Done", "Product ID", productIndex.ToString());
	}

	void purchaseFailed(string error)
	{
		CancelInvoke ("storeKitTimeOut");
		
		purchaseReturn (error);
	}

	void purchaseCancelled(string error)
	{
		CancelInvoke ("storeKitTimeOut");
		
		purchaseReturn (error);
	}

	/// <summary>
	/// Runs on each timer tick. Ticks before the limit resend the same product; reaching
	/// storeKitTimeOutCountMax reports failure, which also cancels the timer.
	/// </summary>
	void storeKitTimeOut()
	{
		UnityEngine.Debug.Log ("storeKitTimeOut kick");
		storeKitTimeOutCount++;
		if (storeKitTimeOutCount >= storeKitTimeOutCountMax) {
			purchaseFailed("In-app purchase time out");
		} else {
			StoreKitController.purchaseProduct(CurrentPlatformSetting.productIds[currentProductIndex], 1);
		}
	}

	public bool canMakePayments()
	{
		return StoreKitController.CanMakePayments;
	}

	/// <summary>
	/// Resets the tick count and starts the repeating timeout; the success, failure and cancel
	/// handlers each cancel it.
	/// </summary>
	public void purchaseProduct(int index)
	{
		Debug.Log ("Buy: " + CurrentPlatformSetting.productIds [index]);
		
		currentProductIndex = index;
		
		StoreKitController.purchaseProduct (CurrentPlatformSetting.productIds[index], 1);
		
		storeKitTimeOutCount = 0;
		InvokeRepeating ("storeKitTimeOut", storeKitTimeLimit, storeKitTimeLimit);
	}
	#endregion
	
	void initSharedUI()
	{
		updateProfileBar ();
		initGameTime ();
	}
	
	/// <summary>
	/// Showing and hiding the profile bar both hide the car name bar, and hideCarNameBar also moves
	/// the profile bar back to local y 0 with no animation time.
	/// </summary>
	public void showProfileBar()
	{
		profileBar.SetActiveRecursively (true);
		hideCarNameBar ();
	}
	
	public void hideProfileBar()
	{
		profileBar.SetActiveRecursively (false);
		hideCarNameBar ();
	}
	
	public void showCarNameBar()
	{
		carNameBar.SetActiveRecursively (true);
	}

	public void hideCarNameBar()
	{
        carNameBar.SetActiveRecursively(false);
        showProfileBarDetail(0);
	}
	
	public void showProfileBarDetail(float duration)
	{
		iTween.MoveTo (profileBar, iTween.Hash ("y", 0, "islocal" , true, "time", duration));
	}
	
	public void hideProfileBarDetail(float duration)
	{
		// Slides the profile bar to local y 0.3; showProfileBarDetail brings it back to 0.
		iTween.MoveTo (profileBar, iTween.Hash ("y", 0.3, "islocal" , true , "time", duration));
	}
	
	/// <summary>
	/// In the CreateCar scene the current slot's name is always shown. In other scenes it is shown
	/// only if the slot has a Body, and the label is left blank otherwise.
	/// </summary>
	public void updateProfileBar() {
		if (Application.loadedLevelName == "CreateCar") {
			_carName.text = getCarNameAt(currentSlot);
		} else {
            if (currentSdcarcomponent.sdcarpart[currentSlot].itemID[(int)CarPartType.Body] >= 0) {
				_carName.text = getCarNameAt(currentSlot);
			} else {
				_carName.text = string.Empty;
			}
		}
        carPoint.text = string.Empty + currentSaveData.carPoint;
	}
	
	/// <summary>
	/// monthValue is 15*60/12 = 75, computed in integer math before the assignment, and dayValue is
	/// 75/30 = 2.5. appyear counts from 1: a stored time of 2000 s gives 1 + floor(2000/900) = 3.
	/// Resetting startGameTime restarts the elapsed count on top of the stored time.
	/// </summary>
	public void initGameTime(){
		monthValue = yearValue*60/12;
		dayValue = yearValue*60/12/30f;
		previousGameTime = currentSaveData.previousGameTime;
		
		
		int appyear = 1 + (int) Mathf.Floor(previousGameTime/(yearValue*60));
		
		startGameTime = Time.time;
		previousYear = appyear;
		
	}

	/// <summary>
	/// Stores play time and saves before ending the analytics session and stopping billing.
	/// </summary>
	void OnApplicationQuit()
	{
		currentSaveData.previousGameTime = currentGameTime;
		saveUserDataFile();
        
        FlurryController.onEndSession();
        
        StoreKitController.stopBillingService();
	}
	
	/// <summary>
	/// Saves on both pause and resume. On resume, the analytics session is restarted and an ad is
	/// shown, except in the MG_3 scene.
	/// </summary>
	void OnApplicationPause(bool isPaused)
	{
		currentSaveData.previousGameTime = currentGameTime;
		saveUserDataFile();
		if(isPaused)
        {
            FlurryController.onEndSession();
        }
        else
        {
            FlurryController.onStartSession();

			if(Application.loadedLevelName != "MG_3") {
            	AdController.showAD();
			}
        }
	}

	#region popup
	/// <summary>
	/// The polling coroutine started here runs for the whole life of this object.
	/// </summary>
	void initPopup()
	{
		scenesWithAutoCheckPopup.Add ("TitleScreen");
		scenesWithAutoCheckPopup.Add ("Garage");
		scenesWithAutoCheckPopup.Add ("CreateCar");
		scenesWithAutoCheckPopup.Add ("FreeModeSelection");
		scenesWithAutoCheckPopup.Add ("Marketing");
		
		StartCoroutine ("autoCheckPopup");
		
		Popup3D_OkBtn.Popup3D_OkBtn_Clicked += Popup3D_OkBtn_Clicked;
	}

	void popupOnLevelWasLoaded()
	{
		if (scenesWithAutoCheckPopup.IndexOf (Application.loadedLevelName) != -1) {
			shouldAutoCheckPopup = true;
		}
	}
	
	/// <summary>
	/// Polls once per second; a check is skipped while a popup is open or outside the listed
	/// scenes.
	/// </summary>
	IEnumerator autoCheckPopup()
	{
		while (true) {
			if(shouldAutoCheckPopup && !isShowingPopup)
				checkPopup ();
			
			yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Checks in this order: marketing, then level-up, then points. || stops at the first check
	/// that returns true, so at most one check raises popups per pass, and the others wait for the
	/// OK click or the next poll.
	/// </summary>
	void checkPopup()
	{
		isShowingPopup = checkMarketingPopup() || checkLevelUpPopup() || checkTapjoyPopup();
	}

	/// <summary>
	/// Clearing the flag and checking again at once chains pending popups without waiting for the
	/// next one-second poll.
	/// </summary>
	public void Popup3D_OkBtn_Clicked() {
		if(isShowingPopup) {
			isShowingPopup = false;
			if(shouldAutoCheckPopup) {
				checkPopup();
			}
		}
	}
	#endregion

	/// <summary>
	/// Equals the length of slotUnlock, 8, which also sizes marketingPlanCountForSlot.
	/// </summary>
	public static int slotCountMax(){
		return slotUnlock.Length;
	}

	public static int[] slotUnlock = new int[]{	1,10,20,30,45,60,75,90};
	public static int[] buildingUpgradeReq = new int[]{	1,10,20,30,45,60,75,90};
	public int getPlayerLevelMax(){
		return assignItem.levelConst.levelBonuses.Length;
	}
	
	public int getPlayerLevel(){
		return currentSaveData.playerLevel;
	}

	/// <summary>
	/// Sets experience to the threshold stored at levelBonuses[level-1] without touching
	/// playerLevel, so the level itself rises on the next checkLevelUpPopup. level must be at least
	/// 1.
	/// </summary>
	public void setPlayerLevel(int level)
	{
		currentSaveData.playerExp = assignItem.levelConst.levelBonuses[level-1].expRequired;
		saveUserDataFile ();
	}

	/// <summary>
	/// levelBonuses[i] holds the requirement and rewards for going from level i to i+1, so the scan
	/// starts at the current level and stops at the first unmet threshold. For example, at level 2
	/// with 500 exp and thresholds [0, 100, 300, 600], index 2 passes and index 3 fails, giving
	/// level 3 with index 2's bonuses. Several levels can be gained in one call, and their bonuses
	/// are summed. Every fifth level adds the decoration popup.
	/// </summary>
	public bool checkLevelUpPopup(){
		bool isLevelUp = false;
		
		int level = getPlayerLevel();
		int coinsBonus = 0;
		int cpBonus = 0;

		for(int i = level;i< assignItem.levelConst.levelBonuses.Length; ++i){
			LevelBonusConstant bonus = assignItem.levelConst.levelBonuses[i];			
			if(currentSaveData.playerExp >= bonus.expRequired)
			{
				level++;
				coinsBonus += bonus.coins;
				cpBonus += bonus.carPoint;
				isLevelUp = true;
			}
			else
			{
			    break;
			}
		}
		
		if(isLevelUp)
		{


            if(OnLevelUp != null)
			{
				OnLevelUp(level);
            }


			if(level == 3){
				UnityEngine.Debug.Log("Action Complete: level 3");
			}
			else if(level == 10){
				UnityEngine.Debug.Log("Action Complete: level 10");
			}
			
			currentSaveData.playerLevel = level;
			
			addCoins(coinsBonus);
			addCarPoint(cpBonus);
			
			updateProfileBar();
			
			UnityEngine.Debug.Log("Level up to " + level + " coin:" + coinsBonus + " cp:" + cpBonus + " slot:" + currentSaveData.ownCarSlot);
			
			showLevelUpPopup(coinsBonus,cpBonus);
			if(level % 5 == 0 && level != 0){
				Popup3DManager.GetInstance(Popup3DTemplateType.GreatDecorate
					, "Always Great to Decorate!", "Another day, another bag of money... but don't forget to customize our office building! We don't want to be the automotive industry's eyesore!");
			}
			
			saveUserDataFile();
			
			AudioController.PlayOneShot (AudioController.Sound.LevelUp);
			FlurryController.LogEvent ("Level Up", "Level", level.ToString());
		}
		return isLevelUp;
	}
	
	/// <summary>
	/// Uses the coin-only template when no car points were awarded.
	/// </summary>
	void showLevelUpPopup(int coinsBonus, int cpBonus) {
		if(cpBonus == 0) {
			Popup3DManager.GetInstance(Popup3DTemplateType.LevelUpCoin,
			                           currentSaveData.playerLevel+"!", coinsBonus.ToString());
		} else {
			Popup3DManager.GetInstance(Popup3DTemplateType.LevelUpCoinAndCP,
			                           currentSaveData.playerLevel+"!",
			                           string.Empty+coinsBonus,
			                           string.Empty+cpBonus);
		}
	}
	
	public SDItem getCarItemProperty(CarPartType cpt, int itemIndex)
	{
		return AssignItem.sharedInstance.getSDItem (cpt, itemIndex);
	}

	/// <summary>
	/// Sums power, appearance and creativity over the car's 8 part positions, skipping -1. The int
	/// overload below does the same from a saved slot.
	/// </summary>
	public SDItem getCarProperty(CarObject co)
	{
		SDItem car = new SDItem ();
		car.power = 0;
		car.appearance = 0;
		car.creativity = 0;

        for (int i = 0; i < 8; ++i)
		{
			int itemIndex = co.itemIndexes[i];
			if(itemIndex == -1)
				continue;

			SDItem item = getCarItemProperty((CarPartType)i,itemIndex);
			car.power += item.power;
			car.appearance += item.appearance;
			car.creativity += item.creativity;
		}
		return car;
	}

    public SDItem getCarProperty(int slotIndex)
    {
        SDItem car = new SDItem();
        car.power = 0;
        car.appearance = 0;
        car.creativity = 0;

        for (int i = 0; i < 8; ++i)
        {
            int itemIndex = getItemIndexAt(slotIndex , (CarPartType)i);
            if (itemIndex == -1)
                continue;

            SDItem item = getCarItemProperty((CarPartType)i, itemIndex);
            car.power += item.power;
            car.appearance += item.appearance;
            car.creativity += item.creativity;
        }

        return car;
    }

	/// <summary>
	/// Each annual add updates both the working field and its save-data copy, then writes the file.
	/// </summary>
	public void addAnnualMarketingCost(int marketingCost) {
		annualMarketingCost += marketingCost;
		currentSaveData.annualMarketingCost = annualMarketingCost;
		saveUserDataFile ();
	}
	
	public void addAnnualMarketingIncome(int marketingIncome) {
		annualMarketingIncome += marketingIncome;
		currentSaveData.annualMarketingIncome = annualMarketingIncome;
		saveUserDataFile ();
	}
	
	public void addAnnualRacingIncome(int racingIncome) {
		annualRacingIncome += racingIncome;
		currentSaveData.annualRacingIncome = annualRacingIncome;
		saveUserDataFile ();
	}

	/// <summary>
	/// Lower ranking numbers are better. Ranking 80 gives (100-80)/100*10*80 = 160, and ranking 1
	/// gives 792.
	/// </summary>
	public int getAnnualBonus()
	{
		return (int)Mathf.Round ((100 - _previousYearRanking) / 100f * 10f * annualBonusValue);
	}

	int getTotalSales()
	{
		return _ttSales + getAnnualSales();
	}

	int getTotalUnits()
	{
		return _ttUnitsSold + getAnnualUnits ();
	}

	/// <summary>
	/// Sales and units are derived from marketing income only. For example, an income of 200 gives
	/// 1000 sales and 600 units.
	/// </summary>
	int getAnnualSales()
	{
		return annualMarketingIncome * salesValue;
	}

	int getAnnualUnits()
	{
		return annualMarketingIncome * unitsValue;
	}

	int getAnnualEmployees()
	{
		return (100 - previousRanking) * employeesValue;
	}

	/// <summary>
	/// Net earnings are marketing income plus racing income minus marketing cost. Meeting the
	/// earnValue of the entry for the previous year's ranking gives +1, and anything less gives -1.
	/// _previousYearRanking is 1-based and must be at least 1.
	/// </summary>
	int getAnnualRankingExp()
	{
		int annualRankingExp = 0;
		if((annualMarketingIncome + annualRacingIncome) - annualMarketingCost >= assignItem.rankingConst.rankingBonuses[_previousYearRanking-1].earnValue)
		{
			annualRankingExp = 1;
			Debug.Log("increase ranking exp");
		}
		else 
		{
			annualRankingExp = -1;
			Debug.Log("decrease ranking exp");
		}
		return annualRankingExp;
	}
	
	/// <summary>
	/// A lower ranking number means the ranking went up. Cases are tried in priority order: ranking
	/// up (text 0), ranking down (1), earning (2), no sales or racing income (4), losing (3), then
	/// text 5. getAnnualRankingExp is evaluated again for each case that reaches it.
	/// </summary>
	void getAnnualNews(out string result1, out string result2)
	{
		int tempRanking = checkRanking ();

		if(tempRanking < previousRanking) 
		{
			result1 = newsInfo[0];
			result2 = newsInfo2[0];
			annualResult = AnnualResult.RankingUp;
		}
		else if(tempRanking > previousRanking)
		{
			result1 = newsInfo[1];
			result2 = newsInfo2[1];
			annualResult = AnnualResult.RankingDown;
		}
		else if(getAnnualRankingExp() > 0)
		{
			result1 = newsInfo[2];
			result2 = newsInfo2[2];
			annualResult = AnnualResult.EarnMoney;
		}
		else if(getAnnualSales() + annualRacingIncome == 0)
		{
			result1 = newsInfo[4];
			result2 = newsInfo2[4];
			annualResult = AnnualResult.Idle;
		}
		else if(getAnnualRankingExp() < 0) 
		{
			result1 = newsInfo[3];
			result2 = newsInfo2[3];
			annualResult = AnnualResult.LostMoney;
		} 
		else 
		{
			result1 = newsInfo[5];
			result2 = newsInfo2[5];
			annualResult = AnnualResult.NullPage;
		}
	}
	
	/// <summary>
	/// Adds 0.5 for each place between _previousYearRanking and a worse previousRanking. For
	/// example, 77 against 80 gives 1.5. Every other case gives 0.
	/// </summary>
	float checkBonusCoef()
	{
		float bonusCoef = 0;
		if (_previousYearRanking < previousRanking) {
			for(int i = _previousYearRanking; i < previousRanking; i++) {
				bonusCoef += 0.5f;
			}
			return bonusCoef;
		} else if (_previousYearRanking == previousRanking) {
			bonusCoef = 0.0f;
			return bonusCoef;
		}	else if (_previousYearRanking > previousRanking) {
			bonusCoef = 0.0f;
			return bonusCoef;		
		}
		else {
			return bonusCoef;
		}
	}

	int getPlayerRankingMax()
	{
		return assignItem.rankingConst.rankingBonuses.Length;
	}

	/// <summary>
	/// Adds this year's +1 or -1 to rankingExp and returns the first ranking, from index 0, whose
	/// expRequired is met, so index 0 is ranking 1. For example, 5 exp against [100, 50, 10, 3]
	/// gives ranking 4. If nothing matches, it returns the table length plus 1. A negative
	/// rankingExp is raised to 0 only after the temporary sum is taken.
	/// </summary>
	int checkRanking()
	{
		int rankingMax = getPlayerRankingMax ();
		
		int tempRankingExp = rankingExp + getAnnualRankingExp ();

		if (rankingExp < 0) {
			rankingExp = 0;
		}

		int i = 0;
		for(; i < rankingMax; ++ i)
		{
			if(tempRankingExp >= assignItem.rankingConst.rankingBonuses[i].expRequired)
			{
				Debug.Log("tempRankingExp & Rank "+tempRankingExp+"  &   "+(i+1));
                return Mathf.Clamp(i + 1, 1, 100);
			}
		}

		return i+1;
	}

	#region New panel display part
	public void displayCompInfo()
	{
		Popup3DManager.GetInstance(Popup3DTemplateType.CompInfo, new string[]  { _previousYearSales.ToString() ,   _previousYearUnits.ToString()  , _ttSales.ToString() ,     _ttUnitsSold.ToString() ,   _previousYearEmployees.ToString() , _previousYearRanking.ToString()},1);	
	}
	
	/// <summary>
	/// Keeps last year's marketing earnings only when they are non-zero, zeroes the three annual
	/// counters in both the save data and the fields, and writes the working copies back before
	/// saving.
	/// </summary>
	void resetAnnualReport()
	{
		if(annualMarketingIncome != 0)
			currentSaveData.previousYearMarketingEarn = annualMarketingIncome;
		
		currentSaveData.annualMarketingIncome = 0;
		currentSaveData.annualRacingIncome = 0;
		currentSaveData.annualMarketingCost = 0;

		currentSaveData.rankingExp = rankingExp;
		currentSaveData.totalSales = _ttSales;
		currentSaveData.totalUnitsSold = _ttUnitsSold;
		currentSaveData.previousYearEmployees = _previousYearEmployees;
		currentSaveData.previousYearRanking = _previousYearRanking;
		currentSaveData.previousYearSales = _previousYearSales;
		currentSaveData.previousYearUnits = _previousYearUnits;

		annualMarketingIncome = 0;
		annualMarketingCost = 0;
		annualRacingIncome = 0;
		
		saveUserDataFile ();
	}
	#endregion

	#region Marketing Plan
	/// <summary>
	/// Maximum number of marketing plans running at the same time on one car slot.
	/// </summary>
	public static int marketingPlanCountForSlotMax = 2;

	public int getTotalMarketingCount()
	{
		int result = 0;

		for(int mC = 0; mC < marketingChoiceCount(); mC++)
		{
            if (getMarketingChoiceCarIndex(mC) > -1)
                result++;
		}

		return result;
	}

	public int getMarketingPlanCountForSlot(int slotIndex)
	{
		return marketingPlanCountForSlot[slotIndex];
	}
	
	public MarketingPlanConstant getMPC(int mct)
	{
		return assignItem.marketingConst.plans [mct];
	}

	public string getMarketingChoiceName(int mct)
	{
		return getMPC (mct).name;
	}

	public string getMarketingDescription(int mct)
	{
		return getMPC (mct).descriptions;
	}

	public int marketingChoiceCount()
	{
		return assignItem.marketingConst.plans.Length;
	}

	public int getMarketingChoiceCarIndex(int mct)
	{
        return currentSaveData.marketingChoiceCarIndexes[mct];
	}

    /// <summary>
    /// Keeps marketingPlanCountForSlot in step. Clearing decrements the slot the plan was on, so a
    /// clear needs a plan that is currently assigned. Assigning increments that slot's count and
    /// the lifetime totalMarketingCount, without releasing any earlier slot.
    /// </summary>
    private void setMarketingChoiceCarIndex(int mct, int v)
    {
        int oldValue = currentSaveData.marketingChoiceCarIndexes[mct];
        currentSaveData.marketingChoiceCarIndexes[mct] = v;
        if (v == -1)
        {
            marketingPlanCountForSlot[oldValue]--;
        }
        else
        {
            currentSaveData.totalMarketingCount++;
            marketingPlanCountForSlot[v]++;
        }
    }

	/// <summary>
	/// Clamps to zero once the end time has passed, so a finished plan reads exactly zero.
	/// </summary>
	public TimeSpan getMarketingChoiceTimeLeft(int mct)
	{
        TimeSpan ts = currentSaveData.marketingChoiceEndTime[mct] - DateTime.Now;
		if(ts.TotalMilliseconds <= 0)
			ts = new TimeSpan(0,0,0);
		return ts;
	}

	public bool isMarketingChoiceFinished(int mct)
	{
		return getMarketingChoiceTimeLeft(mct).TotalSeconds == 0;
	}

	public void setMarketingChoiceTimeLeft(int mct, DateTime t)
	{
        currentSaveData.marketingChoiceEndTime[mct] = t;
	}

	public int getMarketingCoinPrice(int mct)
	{
		return getMPC (mct).coin;
	}
	
	public int getMarketingCPPrice(int mct)
	{
		return getMPC (mct).carPoint;
	}

	/// <summary>
	/// Fixed speed-up costs in car points for plan indexes 0 to 30; any other index costs 10.
	/// </summary>
	public int getMarketingSpeedUpCPPrice(int mct)
	{
		switch(mct) {
		case 0:
			return 1;
		case 1:
			return 1;
		case 2:
			return 2;
		case 3:
			return 1;
		case 4:
			return 2;
		case 5:
			return 2;
		case 6:
			return 8;
		case 7:
			return 3;
		case 8:
			return 3;
		case 9:
			return 5;
		case 10:
			return 5;
		case 11:
			return 8;
		case 12:
			return 8;
		case 13:
			return 12;
		case 14:
			return 16;
		case 15:
			return 16;
		case 16:
			return 16;
		case 17:
			return 1;
		case 18:
			return 1;
		case 19:
			return 3;
		case 20:
			return 8;
		case 21:
			return 16;
		case 22:
			return 12;
		case 23:
			return 2;
		case 24:
			return 2;
		case 25:
			return 3;
		case 26:
			return 3;
		case 27:
			return 8;
		case 28:
			return 12;
		case 29:
			return 3;
		case 30:
			return 12;
		default:
			return 10;
		}
	}
	
	public int getMarketingChoiceLevelRequired(int mct)
	{
		return getMPC (mct).levelRequired;
	}

	public bool isMarketingPlanLevelUnlocked(int mct) {
		return getPlayerLevel () >= getMPC (mct).levelRequired;
	}
	
	public int getMarketingGainFactor(int mct)
	{
		return getMPC (mct).gainFactor;
	}
	
	/// <summary>
	/// carFactor is the coefficient-weighted sum of stats divided by 800, and levelFactor is level
	/// divided by max level. For example, gainFactor 100, all coefficients 1, stats 200/200/400 and
	/// level 10 of 50 give 100*(1+1+0.2) = 220. The car and level are read at resolution time, so
	/// changes made during the plan change the payout.
	/// </summary>
	int getMarketingProfit(int mct)
	{
        SDItem carProperty = getCarProperty(getMarketingChoiceCarIndex(mct));
		MarketingPlanConstant mp = assignItem.marketingConst.plans[mct];
		float carFactor = mp.powerCoef * carProperty.power + mp.appearanceCoef * carProperty.appearance + mp.creativityCoef * carProperty.creativity;
		carFactor /= 800.0f;
		
		float levelFactor = (float)getPlayerLevel()/getPlayerLevelMax();
		
		return (int)(mp.gainFactor * (1+carFactor+levelFactor));
	}
	
	/// <summary>
	/// The end time is now plus the plan's hours, minutes and seconds, measured on the local clock.
	/// </summary>
	void resetMarketingChoiceEndTime(int mct)
	{
		MarketingPlanConstant mp = getMPC (mct);
		
        setMarketingChoiceTimeLeft(mct, DateTime.Now.AddHours(mp.hour).AddMinutes(mp.min).AddSeconds(mp.sec));
	}
	
	void setMarketing(int slotIndex, int mct)
	{
        setMarketingChoiceCarIndex(mct,slotIndex);
		resetMarketingChoiceEndTime (mct);

		FlurryController.LogEvent ("Buy Marketing", "Marketing Index", mct.ToString());
	}

	/// <summary>
	/// Pays the profit in coins, counts it as annual marketing income and frees the plan. The
	/// profit must be computed before the car index is cleared, because it reads that car's stats.
	/// </summary>
	void resolveMarketing(int mct)
	{
		int profit = getMarketingProfit(mct);
		addCoins (profit);
		
		addAnnualMarketingIncome (profit);

        setMarketingChoiceCarIndex(mct, -1);
		
		saveUserDataFile ();
		updateProfileBar ();
	}

	void cancelMarketingForCar(int slotIndex)
	{
		for(int mct=0; mct<marketingChoiceCount(); ++mct) {
            if (getMarketingChoiceCarIndex(mct) == slotIndex)
            {
                setMarketingChoiceCarIndex(mct, -1);
            }
		}
	}

	/// <summary>
	/// Resolves only the first finished plan per call. The popup is shown before resolveMarketing
	/// because it needs the car index that resolving clears. Any open purchase and marketing
	/// dialogs are closed when a cancel-instant attempt was in progress.
	/// </summary>
	bool checkMarketingPopup()
	{
        for (int mct = 0; mct < marketingChoiceCount(); ++mct)
		{
            if (getMarketingChoiceCarIndex(mct) != -1)
            {
                if (getMarketingChoiceTimeLeft(mct).TotalSeconds == 0)
                {
                    showMarketingPopup(mct);
                    resolveMarketing(mct);
                    if (MarketingViewController.IsInCancelInstantAttempt)
                    {
						PurchaseViewController.sharedInstance.hideAllDialog ();
						
                        if (MarketingViewController.Instance)
                        {
                            MarketingViewController.Instance.hideAllDialog();
                        }
                    }
                    return true;
                }
            }
		}
		return false;
	}
	
	void showMarketingPopup(int mct)
	{
		Debug.Log ("showMarketingPopup " + mct +" "+ getMarketingProfit (mct));
		
		int profit = getMarketingProfit (mct);
		string choiceName = getMPC (mct).name;
        string carName = getCarNameAt(getMarketingChoiceCarIndex(mct));

		Popup3DManager.GetInstance (Popup3DTemplateType.MarketingPlanEnd, string.Empty+profit, string.Empty+profit, choiceName, carName);
		AudioController.PlayOneShot (AudioController.Sound.MarketingPlansEnd);
	}
	
	/// <summary>
	/// A plan needs the required level, must not already be running, and the slot must have fewer
	/// than two plans.
	/// </summary>
	public bool canAssignMarketingChoiceToCar(int slotIndex, int mct)
	{
		if (!isMarketingPlanLevelUnlocked (mct)) {
			Debug.Log ("level locked");
			return false;
		}
		
        if (getMarketingChoiceCarIndex(mct) != -1)
		{
			Debug.Log ("the choice is used already");
			return false;
		}
		
		if (getMarketingPlanCountForSlot(slotIndex) >= marketingPlanCountForSlotMax) {
			Debug.Log ("too many marketing is assigned");
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Frees the plan with no refund; the end time stays stored until the next setMarketing.
	/// </summary>
	public void cancelMarketing(int mct) {
        setMarketingChoiceCarIndex(mct, -1);
	}

#endregion

#region building
	public int buildingCount()
	{
		return assignItem.buildingConstant.buildingModelConstants.Length;
	}

	public BuildingModelConstant getBMC(int bmt)
	{
		return assignItem.buildingConstant.buildingModelConstants[bmt];
	}
	
	public int getBuildingCoinPrice(int bmt)
	{
		return getBMC (bmt).coin;
	}
	
	public int getBuildingCPPrice(int bmt)
	{
		return getBMC (bmt).carPoint;
	}
	
	/// <summary>
	/// Marks the building owned and saves; issuePurchase saves again afterwards.
	/// </summary>
	public void buyBuilding(int bmt)
	{
        if (!currentSaveData.buildingStatus[bmt].isPurchased)
		{
            currentSaveData.buildingStatus[bmt].isPurchased = true;
		}
		
		saveUserDataFile ();
	}
	
	public bool isBuildingPurchased(int bmt)
	{
        return currentSaveData.buildingStatus[bmt].isPurchased;
	}

	public int getCurrentBuildingIndex()
	{
		return currentSaveData.currentBuildingIndex;
	}
	
	/// <summary>
	/// Changes the index in memory only; it reaches disk with the next save.
	/// </summary>
	public void setCurrentBuildingIndex(int index)
	{
		currentSaveData.currentBuildingIndex = index;
    }
#endregion

#region GameCenter
    /// <summary>
    /// On iPhone only, caches the leaderboard list when it loads and starts local player sign-in.
    /// </summary>
    void initGameCenter()
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			GameCenterManager.categoriesLoaded += (List<GameCenterLeaderboard> leaderboards) => {
				this.leaderboards = leaderboards;
			};
			
			GameCenterBinding.authenticateLocalPlayer ();
		}
    }

	public void reportScore(int score, string categoryID)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			GameCenterBinding.reportScore (score, categoryID);
		}
	}
#endregion
	
	/// <summary>
	/// Restores the starting figures, with ranking 80 and rankingExp set to the threshold of entry
	/// 79. Deleting runs through slot ownCarSlot inclusive; delcar ignores any index past the
	/// array. Record times are set to 0 so they sort as empty, and play time restarts because
	/// previousGameTime is 0 before initGameTime. Clearing userName makes isPlayerCreated false,
	/// and then everything is saved, the stored best records and counters are reset, and Garage is
	/// loaded.
	/// </summary>
	public void resetGame()
	{
		currentSaveData.playerLevel = 1;
		currentSaveData.playerExp = 0;
		currentSaveData.previousGameTime = 0;
		currentSaveData.previousYearMarketingEarn = 0;
		currentSaveData.annualMarketingIncome = 0;
		currentSaveData.annualRacingIncome = 0;
		currentSaveData.annualMarketingCost = 0;
		currentSaveData.rankingExp = assignItem.rankingConst.rankingBonuses[79].expRequired;
		currentSaveData.previousYearEmployees = 48;
		currentSaveData.previousYearRanking = 80;
		currentSaveData.previousYearSales = 0;
		currentSaveData.previousYearUnits = 0;
		currentSaveData.totalSales = 0;
		currentSaveData.totalUnitsSold = 0;

		for (int i = 0; i < currentSaveData.ownCarSlot+1; ++i) {
			delcar(i);
		}
		currentSaveData.ownCarSlot = 8;
        for (int i = 0; i < currentSaveData.topScoreRecordArray.Length; i++)
        {
            for (int j = 0; j < currentSaveData.topScoreRecordArray[i].Count; j++)
            {
                currentSaveData.topScoreRecordArray[i][j].carName = "--------------------"; 
                currentSaveData.topScoreRecordArray[i][j].time = 0.0f;
            }
        }
        currentSaveData.totalCoin = 0;
        currentSaveData.totalPlayRace = 0;
        currentSaveData.totalMarketingCount = 0;
		initGameTime();
		
		currentSaveData.userName = string.Empty;

		saveAll();
		
		resetPlayerPrefs ();
		
		CreateCarViewController.isSaved = false;
		
		LoadScene.LoadLevel ("Garage");
		
		FlurryController.LogEvent ("Reset Game");
	}
	
	private void resetPlayerPrefs() {
		Racing_GameScene.ResetBestRecord ();
		GameInitialization.ResetGameLoginCount ();
		GameInitialization.ResetMaxNumCarSlotsUsed ();
	}
}
