/*
 * Lets the player type a name, up to 25 characters, for the slot chosen in SelectPlayer. Pressing
 * the button tagged "saveUI" stores the name in PlayerPrefs under "player" plus the slot number
 * and loads Garage. The "back" tag returns to SelectPlayer. The static UIButton handler is removed
 * before either scene loads.
 */
using UnityEngine;

public class CreatePlayer : MonoBehaviour {

	private int _currentplayer;

	public GUITexture backButton; 
	public GUITexture saveButton;
	public string playername = string.Empty;


	// Use this for initialization
	void Start () {
		_currentplayer = SelectPlayer.currentplayer;
		UIButton.UIButtonJustDown += UIButtonIsDown;
	}

	private void loadLevel(string level) {
		// Unsubscribing here matters: a static event would otherwise keep calling this handler
		// after the scene is left.
		UIButton.UIButtonJustDown -= UIButtonIsDown;
		LoadScene.LoadLevel(level);
	}

	private void UIButtonIsDown(GUITexture gt) {
		if (gt.gameObject.tag == "back") {
			loadLevel ("SelectPlayer");
		}
		if (gt.gameObject.tag == "saveUI" ) {
			PlayerPrefs.SetString ("player" + _currentplayer, playername);
			loadLevel ("Garage");
		}
	}

	private void UIButtonJustUp() {

	}
	
	void OnGUI() {
		typeInPlayerName();
	}

	private void typeInPlayerName() {
		// Integer screen fractions lay out the field; at 1280x720 it sits at x 256, y 204 (720/7
		// is 102, times 2), and is 768 wide and 51 tall.
		playername = GUI.TextField(new Rect((Screen.width / 5), (Screen.height / 7) * 2, (Screen.width / 5) * (3), Screen.height / 14), playername, 25);
	}

	// Update is called once per frame
	void Update () {
	
	}
	

}
