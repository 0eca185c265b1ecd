/*
 * Shows a fill level by shrinking and sliding a mask as the percentage grows. Awake records the
 * mask's starting scale and x position, which updatePos treats as 0%.
 */
using UnityEngine;

public class SP_SpeedBar : MonoBehaviour {

	public Transform mask_speedBar;
	public float posX_zeroWidth;
	private float _originalLocalScaleX;
	private float _originalLocalPositionX;
	
	private void Awake(){
		_originalLocalScaleX = mask_speedBar.localScale.x;
		_originalLocalPositionX = mask_speedBar.localPosition.x;
	}
	
	public void updatePos(float percentage){
		// At 0.25, an original x scale of 4 becomes 3. An original x of 2 with posX_zeroWidth 0
		// moves to 1.5, so at 1.0 the mask has no width and sits at posX_zeroWidth.
		mask_speedBar.localScale = new Vector3((1-percentage) * _originalLocalScaleX, mask_speedBar.localScale.y, mask_speedBar.localScale.z);
		mask_speedBar.localPosition = new Vector3(posX_zeroWidth + (_originalLocalPositionX - posX_zeroWidth)*(1-percentage), mask_speedBar.localPosition.y, mask_speedBar.localPosition.z);
	}
	
}
