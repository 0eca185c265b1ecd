/*
 * When the object starts, shows a company status message chosen by the saved player level. Each
 * CompanyTitleContent pairs a minimum level with its text, and the table must stay sorted by
 * rising targetLevel for the search to work.
 */
using UnityEngine;

public class CompanyTitleContent
{
	public int targetLevel;
	public string title;
	
	public CompanyTitleContent(int targetLevel,string title)
	{
		this.targetLevel = targetLevel;
		this.title = title;
	}	
}

public class CompanyTitle : MonoBehaviour
{
	CompanyTitleContent[] companyTitleContnetArray = new CompanyTitleContent[]{
		new CompanyTitleContent(0, TextUtils.WordWrap("Your company has halted productions and eveyone are panicking! It needs your immediate attentions!", 25)),
		new CompanyTitleContent(25, TextUtils.WordWrap("Your company is falling behind\nschedule. The workers are\nbeginning to doubt your ability\nto lead the company!", 25)),
		new CompanyTitleContent(50, TextUtils.WordWrap("Your company is performing\nwell.You're earning decent\nprofits annually and your\nshareholders are happy!", 25)),
		new CompanyTitleContent(75, TextUtils.WordWrap("Your company is doing\nexcellent! You are doing an\noutstanding job in maintaining\nthe company's performance!", 25))								
	};
	
	public TextMesh titleMesh;
	
	// Use this for initialization
	void Start ()
	{
		int playerLevel = MainClass.sharedInstance.currentSaveData.playerLevel;
		// Picks the entry just before the first one whose targetLevel exceeds the level, or the
		// last entry if none does. For example, level 30 passes 0 and 25, stops at 50 and shows
		// the 25 text; level 80 shows the 75 text; a level below 0 shows the first.
		for(int i=0; i<companyTitleContnetArray.Length; i++)
		{
			CompanyTitleContent ctc = companyTitleContnetArray[i];
			if(playerLevel < ctc.targetLevel)
			{
				if(i==0)
				{
					titleMesh.text = companyTitleContnetArray[0].title;
				}
				else
				{
					titleMesh.text = companyTitleContnetArray[i-1].title;
				}
				break;
			}
			else
			{
				if(i==companyTitleContnetArray.Length-1)
				{
					titleMesh.text = ctc.title;
				}
			}
		}
	}
}
