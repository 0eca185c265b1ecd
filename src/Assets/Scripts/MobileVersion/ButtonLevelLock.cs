/*
 * Keeps this object active while the player's level is below requiredLevel and deactivates it,
 * children included, once the level reaches it. The level is checked at Start against the saved
 * level, and again on each MainClass.OnLevelUp event. The static subscription made at Start is
 * removed in OnDestroy.
 */
using UnityEngine;

public class ButtonLevelLock : MonoBehaviour {

	public int requiredLevel;
	private MainClass _mainClass;

	// Use this for initialization
	void Start () {
		_mainClass = MainClass.sharedInstance;
		registerListeners();
		checkLevelUnlocked(_mainClass.currentSaveData.playerLevel);
	}
	
	private void registerListeners() {
		MainClass.OnLevelUp += onLevelUp;
	}
	
	private void removeListeners() {
		MainClass.OnLevelUp -= onLevelUp;
	}
	
	private void onLevelUp(int currentLV) {
		checkLevelUnlocked(currentLV);
	}
	
	public void checkLevelUnlocked() {
		// Fetches the shared MainClass if this overload is called before Start has filled the
		// field.
		if(!_mainClass) _mainClass = MainClass.sharedInstance;
		checkLevelUnlocked(_mainClass.currentSaveData.playerLevel);
	}

	public void checkLevelUnlocked(int currentLV) {
		// With requiredLevel 5, level 4 keeps the object shown and level 5 or higher hides it.
		if(currentLV >= requiredLevel) {
			gameObject.SetActiveRecursively(false);
		}
		else {
			gameObject.SetActiveRecursively(true);
		}
	}

	void OnDestroy() {
		removeListeners();
	}
}
