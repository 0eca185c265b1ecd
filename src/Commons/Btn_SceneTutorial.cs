/*
 * Tutorial button that opens a supplementary tutorial popup when tapped. FingerEnd handles device
 * touches and OnMouseUp handles mouse clicks, and FingerEnd is skipped in the editor so one click
 * is not handled twice.
 */
using UnityEngine;

public class Btn_SceneTutorial: MonoBehaviour 
{
	public static string SupplementaryTutorialPrefix = "Help_";

	public string customTutorialID;
	public Popup3DTemplateType popupTemplateType = Popup3DTemplateType.LANDSCAPE;
	
	private void FingerEnd (FingerTouch evt)
	{
		if (!Application.isEditor) {
			loadSceneTutorial();
		}
	}
	
	private void OnMouseUp ()
	{
		loadSceneTutorial();
	}
	
	private void loadSceneTutorial ()
	{
		// With no custom ID, the ID is the prefix plus the loaded scene name, so a scene named
		// "Garage" gives "Help_Garage".
		if (customTutorialID == string.Empty) {
			SceneTutorial.LoadSupplementaryTutorial(Btn_SceneTutorial.SupplementaryTutorialPrefix + Application.loadedLevelName, false, popupTemplateType);
		} else {
			SceneTutorial.LoadSupplementaryTutorial(customTutorialID, false, popupTemplateType);
		}
	}
}
