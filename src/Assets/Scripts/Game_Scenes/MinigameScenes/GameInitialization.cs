/*
 * Runs the startup sequence once, in Start. It increments two login counters in PlayerPrefs and
 * copies the saved car-slot maximum into a static field. It then decides whether tutorial mask
 * mode is on, sets control mode to CarControlMode.Acc and fetches component status. On iPhone it
 * rotates to landscape-right and asks for a review, and in every case it finishes by loading the
 * Garage scene.
 */
using UnityEngine;

public class GameInitialization : MonoBehaviour {
    public static bool ShowDailyTip = true;	
	public static int MaxNumUsedCarSlots;
	
	void Start () {
        // Both counters default to 0 when the key is missing, so the first launch stores 1.
        PlayerPrefs.SetInt("numLogins", PlayerPrefs.GetInt("numLogins",0)+1);
	    PlayerPrefs.SetInt("numLoginsInThisGame", PlayerPrefs.GetInt("numLoginsInThisGame",0)+1);
		
        if(MainClass.sharedInstance == null)
        {
            Debug.LogWarning("No main class!!");
        }
		
		initSharedData();
		
		determineTutorialMaskModeEnabled();

        CarControlSetting.SetControlMode(CarControlMode.Acc);
		
		ComponentController.FetchStatus();
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			AdBinding.rotateToOrientation(DeviceOrientation.LandscapeRight);
			EtceteraBinding.askForReview(3, 3, "Give us a 5-star review! Thanks!", string.Empty,
				"itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=" + CurrentPlatformSetting.ituneID);
		}
		
        LoadScene.LoadLevel("Garage");
	}
	
	void initSharedData()
	{
		// Read into a static so other code can use MaxNumUsedCarSlots without going through
		// PlayerPrefs; a missing key gives 0.
		MaxNumUsedCarSlots = PlayerPrefs.GetInt("MaxNumUsedCarSlots", 0);
	}
	
	void determineTutorialMaskModeEnabled()
	{
		// With no player created yet, the mask is always enabled and the saved flags are not
		// consulted.
		if(!MainClass.sharedInstance.isPlayerCreated())
		{
			TutorialMask.EnableTutorialMaskMode(true);
			Debug.Log("GameInitialization::determineTutorialMaskModeEnabled() - enable tutorial mask mode");
		}
		else 
		{
			// The defaults make a missing completed key count as completed and a missing started
			// key as not started, so only a tutorial saved as started but not completed turns the
			// mask back on.
			if(( PlayerPrefs.GetInt("IsTutorialMaskModeCompleted", 1)==0 && PlayerPrefs.GetInt("IsTutorialMaskModeStarted", 0)==1 ))
			{
				TutorialMask.EnableTutorialMaskMode(true);
				Debug.Log("GameInitialization::determineTutorialMaskModeEnabled() - enable tutorial mask mode");
			}
			else 
			{
				TutorialMask.EnableTutorialMaskMode(false);
				Debug.Log("GameInitialization::determineTutorialMaskModeEnabled() - disable tutorial mask mode");
			}
		}
 		
	}
	
	
	/// <summary>
	/// ContextMenu lists this method in the component's context menu in the Unity editor; it zeroes
	/// both login counters.
	/// </summary>
	[ContextMenu("Set to 0 logins")]
	public void setNoLoginCount()
	{
        PlayerPrefs.SetInt("numLogins", 0);
        PlayerPrefs.SetInt("numLoginsInThisGame", 0);
	}
	
	/// <summary>
	/// Sets the per-game count to 1, not 0, while leaving the overall numLogins counter untouched.
	/// </summary>
	public static void ResetGameLoginCount()
	{
	    PlayerPrefs.SetInt("numLoginsInThisGame", 1);
	}
	
	/// <summary>
	/// Clears both the static copy and the saved value, so the two stay in step.
	/// </summary>
	public static void ResetMaxNumCarSlotsUsed()
	{
	    MaxNumUsedCarSlots = 0;
	    PlayerPrefs.SetInt("MaxNumUsedCarSlots", 0);
	}
}
