/*
 * Shows a best-times board for one track. show points the finger manager at the board's camera and
 * fills in the track name, the leaderboard ID and the ranked rows from MainClass's top-score list;
 * hide restores the previous camera. The static helpers store new records through MainClass and
 * format seconds as timer text. On Android, Start hides the GC button and centres OK horizontally.
 * TopScoreBackBtn3D closes the board on mouse-up, or on finger end outside the editor.
 */
using UnityEngine;

public class TopScore3D: MonoBehaviour
{
	public Camera cam;
	public Transform btn_OK;
	public  Transform btn_GC;
	public GUI3D_Btn_GC gui3D_Btn_GC;
	public TextMesh lapNameMesh;
	public  System.Collections.Generic.List<TopScoreText3D> topScoreText3DRank;

	private Camera _previousFingerManagerCam;
	private FingerManager _fingerManager;
	private  string[] LAP_NAME = new string[]{"Race Track A", "Race Track B", "Race Track C",};

	void Start()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			btn_GC.gameObject.SetActiveRecursively(false);
			btn_OK.localPosition = new Vector3(0, btn_OK.localPosition.y, btn_OK.localPosition.z);
		}
	}
	
	public static void addRecord(int lapIndex, TopScoreRecord topScoreRecord)
	{
		MainClass.sharedInstance.setTopScoreRecord(lapIndex, topScoreRecord);
	}

	/// <summary>
	/// Example: 75.5 gives hr 0, min 1, sec 15, msec 500, which prints as 01'15"500. Hours are only
	/// subtracted out and never printed.
	/// </summary>
	public static string floatToTimerText(float time) {
		string timerText = string.Empty;
		int hr = (int)time/3600;
		int min = (int)(time-hr*3600)/60;
		int sec = (int)(time-hr*3600-min*60);
		int msec = (int)((time-hr*3600-min*60-sec)*1000);
		
		if (min<10) {
			timerText += "0" + min;
		} else {
			timerText += min;
		}
		
		if (sec<10) {
			timerText += "'0" + sec;
		} else {
			timerText += "'" + sec;
		}
		
		if (msec<10) {
			timerText += "\"00" + msec;
		} else if(msec < 100){
			timerText += "\"0" + msec;
		} else {
			timerText += "\"" + msec;
		}
		return timerText;
	}

	/// <summary>
	/// Same split but in hundredths with no separators, so 75.5 gives 01, 15 and 50, which prints
	/// as 011550.
	/// </summary>
	public static string floatToTimerDigits(float time) {
		string timerText = string.Empty;
		int hr = (int)time/3600;
		int min = (int)(time-hr*3600)/60;
		int sec = (int)(time-hr*3600-min*60);
		int msec = (int)((time-hr*3600-min*60-sec)*100);		
		if (min<10) {
			timerText += "0" + min;
		} else {
			timerText += min;
		}
		
		if (sec<10) {
			timerText += "0" + sec;
		} else {
			timerText += sec;
		}
		
		if (msec<10) {
			timerText += "0" + msec;
		}  else {
			timerText += msec;
		}
		
		return timerText;
	}

	public void show(int lapIndex)
	{
		MainClass mainClass = MainClass.sharedInstance;
		initializeFingerCam();
		cam.enabled = true;
		// LAP_NAME and leaderboardIDs are indexed by the same lapIndex, so LAP_NAME only has names
		// for indexes 0 to 2.
		lapNameMesh.text = LAP_NAME[lapIndex];
		if(gui3D_Btn_GC)
		{
			gui3D_Btn_GC.leaderboardID = CurrentPlatformSetting.leaderboardIDs[lapIndex];
			Debug.Log(CurrentPlatformSetting.leaderboardIDs[lapIndex]);
		}
		
		System.Collections.Generic.List<TopScoreRecord> topScoreRecordList = mainClass.getTopScoreList(lapIndex);
		// A record is shown only if a text row exists for its rank. Extra records are ignored, and
		// rows without a record keep their previous text.
		for(int i = 0; i<topScoreRecordList.Count; i++)
		{
			if(topScoreText3DRank.Count > i)
			{
				topScoreText3DRank[i].carNameMesh.text = (i+1).ToString() + ". " + topScoreRecordList[i].carName;
				// A time of 0.01 or less counts as "no time"; the placeholder records made by
				// DefaultItem have time 0 and show as dashes.
				if(topScoreRecordList[i].time <= 0.01f)
				{
					topScoreText3DRank[i].timeMesh.text = "--------------------";
				}
				else
				{	
					topScoreText3DRank[i].timeMesh.text = TopScore3D.floatToTimerText(topScoreRecordList[i].time);
				}
			}
		}
	}
	
	public void hide()
	{
		cam.enabled = false;
		_fingerManager.cam = _previousFingerManagerCam;
	}
	
	private void initializeFingerCam()
	{
		// Uses any FingerManager in the scene, or adds one to this object. The camera it had is
		// stored so that hide can put it back.
		_fingerManager = FindObjectOfType(typeof(FingerManager)) as FingerManager;
		if(!_fingerManager) _fingerManager = gameObject.AddComponent<FingerManager>();
		_previousFingerManagerCam = _fingerManager.cam;
		_fingerManager.cam = cam;
	}
}

public class TopScoreBackBtn3D : MonoBehaviour {
	public TopScore3D topScore3D;
	public int lapIndex;
	
	private void FingerEnd(FingerTouch evt)
	{
		if(!Application.isEditor)
		hideTopScoreBoard();
	}
	
	private void OnMouseUp() 
	{
		hideTopScoreBoard();
	}
	
	private void hideTopScoreBoard()
	{
		topScore3D.hide();
	}
}
