using UnityEngine;

// The help of a scene: a popup of the given template that shows the tutorial's id (e.g. "Help_Garage").
public static class SceneTutorial
{
	public static void LoadSupplementaryTutorial(string tutorialID, bool onlyOnce, Popup3DTemplateType templateType)
	{
		if (onlyOnce) {
			if (PlayerPrefs.GetInt(tutorialID, 0) == 1) return;
			PlayerPrefs.SetInt(tutorialID, 1);
		}
		Popup3DManager.GetInstance(templateType, tutorialID);
	}
}
