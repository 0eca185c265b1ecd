/*
 * On wake, reads the saved quality level name from PlayerPrefs (Simple if none is saved) and
 * applies it if it differs; SetQuality applies a level and saves its name for the next run.
 */
using UnityEngine;

public class QualityController : MonoBehaviour {

	void Awake()
	{	
		QualityLevel graphicSetting = (QualityLevel) System.Enum.Parse(typeof(QualityLevel),PlayerPrefs.GetString("QualityLevel","Simple"),true);
		if(QualitySettings.currentLevel != graphicSetting) SetQuality(graphicSetting);
	}
	
	public static void SetQuality(QualityLevel ql)
	{
		QualitySettings.currentLevel = ql;
		PlayerPrefs.SetString("QualityLevel",QualitySettings.currentLevel.ToString());
	}
}
