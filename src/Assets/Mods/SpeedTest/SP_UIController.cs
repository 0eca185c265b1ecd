/*
 * Forwards began, moved and ended touches from this view controller to the SpeedTest on the same
 * GameObject, which Start looks up.
 */
using UnityEngine;

public class SP_UIController : UIViewController {

	private SpeedTest _speedTest;
	
	private void Start(){
		_speedTest = GetComponent<SpeedTest>();
	}
	
	public override void OnTouchBegan(UITouch touch){
		_speedTest.onTouchBegan(touch);	
	}
	
	public override void OnTouchMoved(UITouch touch){
		_speedTest.onTouchMoved(touch);
	}
	
	public override void OnTouchEnded(UITouch touch){
		_speedTest.onTouchEnded(touch);
	}
}
