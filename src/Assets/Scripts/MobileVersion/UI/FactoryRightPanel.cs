using UnityEngine;

public class FactoryRightPanel : MonoBehaviour {

	// The width of the exposed portion when the screen ratio is 16:9
	public float exposedPortionWidth = 1f;
	public float exposedPortionWidth_lengthed = 5.5f;

	void Awake() {
		gameObject.transform.localPosition = computeAdaptedPos(exposedPortionWidth);
	}
	
	public Vector3 computeAdaptedPos(float expectedWidth) {
		float ratio = (float)Screen.width/Screen.height; // this ratio is equal to the Width/Height.
		
		// Example: at 16:9 the ratio is about 1.78, so finalX is about 8.89 - 1 = 7.89.
		float finalX = ratio*5-expectedWidth;
		
		return new Vector3(finalX, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
	}
	
}
