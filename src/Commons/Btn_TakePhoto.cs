/*
 * Photo button that raises the static MG_TakePhotoBtn_Clicked event for any listeners, such as
 * Tour, and then asks ScreenshotManager for a screenshot. When the save is reported, it shows a
 * portrait popup.
 */
using UnityEngine;

public class Btn_TakePhoto: MonoBehaviour 
{
	public static event MG_TakePhotoBtn_EventHandler MG_TakePhotoBtn_Clicked;
	public delegate void MG_TakePhotoBtn_EventHandler ();
	
	private void Awake ()
	{
		ScreenshotManager.ScreenshotManager_OnScreenshotSaved += onScreenshotSaved;		
	}
	
	private void FingerEnd (FingerTouch evt)
	{
		if (!Application.isEditor) {
			takePhoto();
		}
	}
	
	private void OnMouseUp ()
	{
		takePhoto();
	}
	
	private void takePhoto ()
	{
		if (MG_TakePhotoBtn_Clicked != null) {
			MG_TakePhotoBtn_Clicked();
		}
		
		ScreenshotManager.TakeScreenshot();
	}
	
	private void onScreenshotSaved ()
	{
		// The static event subscription outlives a destroyed button, and a destroyed Unity object
		// compares equal to null, so a stale handler unsubscribes itself instead of showing the
		// popup.
		if (this != null) {
			Popup3DManager.GetInstance(Popup3DTemplateType.PORTRAIT, new string[]{"Photo", "The photo is saved to your camera roll"});
		} else {
			ScreenshotManager.ScreenshotManager_OnScreenshotSaved -= onScreenshotSaved;		
		}
	}
}
