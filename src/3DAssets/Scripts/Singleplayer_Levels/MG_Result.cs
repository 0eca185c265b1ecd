/*
 * Shows the result screen after a minigame or timed run. Start caches the shared MainClass
 * instance and creates the single result info block. One of the activate overloads then turns on
 * the camera and wires touch input to it. It writes the money earned, reports the reward to
 * MainClass through minigameUpdate, and for timed runs shows the time and whether it is a new
 * record.
 */
using UnityEngine;

public class MG_Result : MonoBehaviour 
{
	/// <summary>
	/// This field is static, so every MG_Result instance shares the one cached reference that Start
	/// assigns.
	/// </summary>
	static MainClass mainClass;
	
	public PercentageBar3D p_percentageBar;
	public ResultInfoBlock p_resultInfoBox;
	public bool localTest = false;
	public Camera cam; 
	public Transform pt_resultInfoBoxs;
	public TextMesh timeMesh;
	public GameObject newRecordObject;
	
	PercentageBar3D _bar_damage = null;
	FingerManager _fingerManager;
	System.Collections.Generic.List<ResultInfoBlock> _resultInfoBlocks = new System.Collections.Generic.List<ResultInfoBlock>();
	
	// Use this for initialization
	void  Start () 
	{
		mainClass = MainClass.sharedInstance;
        // Only one block is created, and activate always writes to index 0. So Start must run
        // before either activate overload is called.
        _resultInfoBlocks.Add(Object.Instantiate(p_resultInfoBox, pt_resultInfoBoxs.position, pt_resultInfoBoxs.rotation) as ResultInfoBlock);
        
        // The local test path overwrites the current save data with fixed values of 80 and
        // refreshes the profile bar.
        if(localTest)
        {
        	mainClass.currentSaveData.oil = 80;
        	mainClass.currentSaveData.damage = 80;
        	mainClass.currentSaveData.playerExp = 80;
        	mainClass.currentSaveData.coins = 80;
        	mainClass.updateProfileBar();
        }
	}
	
	void initializeFingerCam()
	{
		// An existing FingerManager in the scene is reused. One is added to this object only when
		// none is found, and either way it is pointed at the result camera.
		_fingerManager = GameObject.FindObjectOfType(typeof(FingerManager)) as FingerManager; 
		
		if (!_fingerManager) 
		{
			_fingerManager = gameObject.AddComponent<FingerManager>();
		}	
		
		_fingerManager.cam = cam;
	}
	
	public void activate(MinigameAward mga, MinigameTradeoff mgt)
	{
		cam.enabled = true;
		initializeFingerCam();
		_resultInfoBlocks[0].tm_description.text = mga.coin.ToString();
		_resultInfoBlocks[0].tm_description2.text = string.Empty;
		mainClass.minigameUpdate(0, 0, mga.coin, (int)mga.exp);
	}
	
	public void activate(int money, int exp, float curTime, float bestTime, bool bNewRecord)
	{
		cam.enabled = true;
		initializeFingerCam();
		_resultInfoBlocks[0].tm_description.text = money.ToString();
		_resultInfoBlocks[0].tm_description2.text = string.Empty;
		timeMesh.text = timeToText(curTime);
		mainClass.minigameUpdate(0, 0, money, exp);
		// The record marker is visible by default. It is only hidden when the run did not set a
		// record.
		if(!bNewRecord)
		{
			newRecordObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Formats seconds as minutes'seconds"milliseconds, padding to two, two and three digits. Hours
	/// are removed before the minutes are taken, and they do not appear in the text. For example,
	/// 3725.25 gives hr 1, min 2, sec 5 and milli 250, and returns 02'05"250.
	/// </summary>
	public string timeToText(float curTime)
	{
		int hr = (int)(curTime/(60 * 60));
		int min = (int)((curTime - hr*60*60)/60);
		int sec = (int)(curTime - hr*60*60 - min * 60);
		int milli = (int)((curTime - hr*60*60 - min * 60 - sec)*1000);
		
		string sTime = string.Empty;
		if(min < 10)
		{
			sTime += "0" + min;
		}
		else
		{
			sTime += min;
		}
		if(sec < 10)
		{
			sTime += "\'" + "0" + sec;
		}
		else
		{
			sTime += "\'" + sec;
		}
		
		if(milli < 10)
		{
			sTime += "\"" + "00" + milli;
		}
		else if(milli < 100)
		{
			sTime += "\"" + "0" + milli;
		}
		else
		{
			sTime += "\"" + milli;
		}
		
		return sTime;
	}
}
