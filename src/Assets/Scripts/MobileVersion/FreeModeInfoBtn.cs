using UnityEngine;

public class FreeModeInfoBtn : MonoBehaviour {
	public GameObject infoMenu;

	void FingerEnd(FingerTouch fingerTouch) {
		infoMenuShow();
	}
	
	//use mouse instead on pc
	void OnMouseUp() {
		infoMenuShow();
	}
	
	//button behaviors
	void infoMenuShow() {
		// Does nothing when no info menu is assigned.
		if(infoMenu != null) {
			infoMenu.SetActiveRecursively(true);
		}
	}
}
