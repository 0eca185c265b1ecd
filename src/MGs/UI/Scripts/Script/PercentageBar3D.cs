/*
 * Draws a white bar scaled to the total fraction and a red bar scaled to the absolute highlighted
 * fraction. The red bar is positioned at the white bar's end, and the signed highlighted value is
 * printed as a percentage. Scales and positions change only when the highlighted magnitude does
 * not exceed the total.
 */
using UnityEngine;

public class PercentageBar3D : MonoBehaviour {
	
	public TextMesh txt_title;
	
	public Transform whiteBar_contentHolder;
	public Transform redBar_contentHolder;
	public Transform redBar_allHolder;
	public float barLength;
	public TextMesh txt_percentage;
	
	public float percentageTotal = 1f;
	public float percentageHighlighted = 0.5f;
	
	public void show(float percentageTotal, float percentageHighlighted)
	{
		float percentageHighlighted_absolute = Mathf.Abs(percentageHighlighted);
		// Out-of-range input changes nothing; for example, a total of 0.8 with a highlighted value
		// of −0.9 only logs the warning.
		if(percentageHighlighted_absolute > percentageTotal)
		{
			Debug.LogWarning("absolute percentageHighlighted cant be larger than percentageTotal");
			return;
		}
		
		//white bar localScale according to percentageTotal
		whiteBar_contentHolder.localScale = new Vector3(percentageTotal, whiteBar_contentHolder.localScale.y, whiteBar_contentHolder.localScale.z);
		
		// set redBar_allHolder Position equals to the position of ending of the white bar
		redBar_allHolder.position = new Vector3(whiteBar_contentHolder.position.x + barLength*percentageTotal, redBar_allHolder.position.y, redBar_allHolder.position.z);
		
		// redBar_contentHolder localScale according to percentageHighlighted
		redBar_contentHolder.localScale = new Vector3(percentageHighlighted_absolute, redBar_contentHolder.localScale.y, redBar_contentHolder.localScale.z);
		
		
		
		// The sign survives only in the text, so −0.25 shows "-25%" while the red bar uses 0.25.
		txt_percentage.text = (percentageHighlighted*100).ToString() + "%";
	}
}
