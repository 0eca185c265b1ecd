/*
 * Keeps per-part purchase flags in PlayerPrefs under keys shaped itembought_<parts>_<partsIndex>,
 * e.g. parts A with index 3 gives itembought_A_3.
 */
using UnityEngine;

public class SetAndGetItem : MonoBehaviour 
{
	public bool isbought;
	
	public SetAndGetItem()
	{
		
	}
	public bool getItemBought(string parts,int partsIndex)
	{
		// A key that was never set reads as 0, so such items count as not bought.
		if(PlayerPrefs.GetInt("itembought_"+parts+"_"+partsIndex)==0)
			return false;
		else
			return true;
	}
	public void setItemBought(string parts,int partsIndex)
	{
		PlayerPrefs.SetInt("itembought_"+parts+"_"+partsIndex,1);
	}
}
