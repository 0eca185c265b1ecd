/*
 * Writes coin and CP prices to a plain and a black text mesh each, and hides the 3D coin and CP
 * objects.
 */
using UnityEngine;

public class ColorIconType : MonoBehaviour {
	
	public TextMesh coinPrice;
	public TextMesh cpPrice;
	public TextMesh coinPirceBlack;
	public TextMesh cpPriceBlack;
	public GameObject coin3d;
	public GameObject cp3d;
	

	public ColorIconType () {
		
		
	
	}
		
	public void updateCoinPrice(int price)
	{
		// The chained assignment gives both meshes the same string.
		coinPirceBlack.text = coinPrice.text = price.ToString();
	}
	
	public void updateCPPrice(int price)
	{
		cpPriceBlack.text = cpPrice.text = price.ToString();
	}
	
	
	public void disablePrice()
	{
		// Logs the local position, then hides both currency objects.
		Debug.Log(transform.localPosition);
		disableCoin();
		disableCP();
	}
	
	public void disableCP()
	{
		cp3d.SetActiveRecursively(false);
	}

	public void disableCoin()
	{
		coin3d.SetActiveRecursively(false);
	}
	
	
	
	
}
