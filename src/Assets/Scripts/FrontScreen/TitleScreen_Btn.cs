/*
 * Turns a release on a title-screen button into a message sent to the messagee object, with the
 * message chosen by titleBtnType. A mouse release works everywhere; a finger release works only
 * outside the editor.
 */
using UnityEngine;

public class TitleScreen_Btn : MonoBehaviour {
	public TitleBtnType titleBtnType;

	public GameObject messagee;

	
	void OnMouseUp()
	{
		toScene();
	}

	void FingerEnd(FingerTouch fingerTouch)
	{
		// for Touch device
		if(!Application.isEditor)
		toScene();
	}

	/// <summary>
	/// Each type maps to exactly one method name, and an unlisted type sends nothing. SendMessage
	/// needs messagee assigned and a receiver with that method.
	/// </summary>
	void toScene()
	{
		if(titleBtnType==TitleBtnType.Play)
		{
			messagee.SendMessage("goToPlay");
		}else
		if(titleBtnType==TitleBtnType.Option)
		{
			messagee.SendMessage("goToOpitions");
		}else
			if(titleBtnType==TitleBtnType.GameCenter)
		{
			messagee.SendMessage("goToGC");
		}else
			if(titleBtnType==TitleBtnType.MoreGame)
		{
			messagee.SendMessage("goToMoreGame");
		}else
			if(titleBtnType==TitleBtnType.Building)
		{
			messagee.SendMessage("goToBuilding");
		}else
			if(titleBtnType==TitleBtnType.Report)
		{
			messagee.SendMessage("goToAnnualReport");
		}else
			if(titleBtnType==TitleBtnType.BuyCP)
		{
			messagee.SendMessage("goToBuyCP");
		}else
			if(titleBtnType==TitleBtnType.Back)
		{
			messagee.SendMessage("goToFrontPage");

		}
	}
}
