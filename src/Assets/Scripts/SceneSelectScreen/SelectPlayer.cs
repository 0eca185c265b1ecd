/*
 * Drives a one-slot player select screen whose name is saved in PlayerPrefs under "player1". Start
 * shows that name, or "Empty" when none is saved, and subscribes to UIButton's events, and each
 * release is routed by the button's tag. Pressing the player slot opens the name popup for an
 * empty slot or loads the Garage scene for a named one. The delete button opens the same popup in
 * delete mode, where pressing the slot wipes the save, and cancel closes the popup. The popup is
 * shown by giving its textures a size and hidden by shrinking them to zero.
 */
using UnityEngine;
using System;

public class SelectPlayer : MonoBehaviour
{
	public GUITexture back;
	public GUITexture cancelIcon;
    public GUITexture popUpScreen;
    public GUITexture confrimIcon;
    public GUITexture lockscreen;
	public GUITexture player;
    public GUITexture deleteIcon;
    public GUIText deleteText;
	public GUIText playername;
	

	// General Setting.
	public static int currentplayer = 0;
    #region Privates

    private string username = " Type in your name";
	/// <summary>
	/// Holds the slot's displayed name, with "Empty" standing for no saved name.
	/// </summary>
	private string _tempPlayerName = null;
	private bool delPlayer = false;
	private bool creatingPlayer = false;
    #endregion
#region Life Cycle
    void Start ()
	{
	
		loadname ();	
        UIButton.UIButtonJustDown += UIButtonIsDown;
        UIButton.UIButtonJustUp += UIButtonIsUp;
    }
    /// <summary>
    /// Unsubscribes before the scene changes, because the static events would otherwise keep
    /// calling this object after it is gone.
    /// </summary>
    private void loadLevel(string level)
    {
        UIButton.UIButtonJustDown -= UIButtonIsDown;
        UIButton.UIButtonJustUp -= UIButtonIsUp;
        LoadScene.LoadLevel(level);
    }
    #endregion
    #region Action
    void UIButtonIsDown(GUITexture gt)
    {
    }
    void UIButtonIsUp(GUITexture gt)
    {

        if (gt.gameObject.tag == "back")
        {

            loadLevel("TitleScreen");
        }
        else
        if (gt.gameObject.tag == "player")
        {
            loadplayer();


        }
        else if (gt.gameObject.tag == "delete"&&_tempPlayerName!="Empty")

        {

            // Delete mode is entered only when the slot holds a name. The sizes come from a
            // 960×640 layout scaled by dimensionRatio.
            delPlayer = true;
            popUpScreen.pixelInset = new Rect(100 *
                ResolutionControl.dimensionRatio, 100 *
                ResolutionControl.dimensionRatio, 760 *
                ResolutionControl.dimensionRatio, 440 *
                ResolutionControl.dimensionRatio);
            cancelIcon.pixelInset = new Rect(0, 0, 50 *
                ResolutionControl.dimensionRatio, 50 *
                ResolutionControl.dimensionRatio);
            lockscreen.pixelInset = new Rect(0, 0, 960 *
                ResolutionControl.dimensionRatio, 640 *
                ResolutionControl.dimensionRatio);
            confrimIcon.pixelInset = new Rect(0, 0, 200 *
                ResolutionControl.dimensionRatio, 100 *
                ResolutionControl.dimensionRatio);
            // Reads the raw name again, and the player button stays enabled when a name exists; in
            // delete mode, pressing it runs the deletion in loadplayer.
            _tempPlayerName = PlayerPrefs.GetString("player" + 1);
            if (_tempPlayerName == string.Empty)
            {
                UIButton.disableButton(player.gameObject);           
            }
            UIButton.disableButton(back.gameObject);
            UIButton.disableButton(deleteIcon.gameObject);
            




        }
        else if (gt.gameObject.tag == "cancelUI")


        {
            // Zero-size rectangles hide the popup, and then the flags are reset and all three
            // buttons re-enabled.
            popUpScreen.pixelInset = new Rect(0, 0, 0, 0
                );
            lockscreen.pixelInset = new Rect(0, 0, 0, 0
               );
            confrimIcon.pixelInset = new Rect(0, 0, 0, 0
               );
            deleteText.text = string.Empty;
            delPlayer = false;
            cancelIcon.pixelInset = new Rect(0, 0, 0, 0

                );
            UIButton.enableButton(player.gameObject);
            UIButton.enableButton(back.gameObject);
            UIButton.enableButton(deleteIcon.gameObject);
            creatingPlayer = false;
        }
    }
    #endregion
    #region PrivateMethod
    void loadname()
	{
		// PlayerPrefs returns an empty string for a missing key, so an unsaved slot shows as
		// "Empty".
		_tempPlayerName = PlayerPrefs.GetString("player" + 1);
		if (_tempPlayerName == string.Empty) { 
		//if player has no name					
			_tempPlayerName = "Empty";
		} 
		playername.text = _tempPlayerName;
	}
	
	
	/// <summary>
	/// Outside delete mode, an empty slot opens the name popup and a named slot loads the Garage
	/// scene. In delete mode, the save is cleared instead.
	/// </summary>
	void loadplayer ()
	{
		if (!delPlayer) {
			// store selected player
			currentplayer = 1;

			// first time
			if (_tempPlayerName == "Empty" ) {
				creatingPlayer = true;
                popUpScreen.pixelInset = new Rect(100 *
                    ResolutionControl.dimensionRatio, 100 *
                    ResolutionControl.dimensionRatio, 760 *
                    ResolutionControl.dimensionRatio, 440 *
                    ResolutionControl.dimensionRatio);
                cancelIcon.pixelInset = new Rect(0, 0, 50 *
                    ResolutionControl.dimensionRatio, 50 *
                    ResolutionControl.dimensionRatio);
                lockscreen.pixelInset = new Rect(0, 0, 960 *
                    ResolutionControl.dimensionRatio, 640 *
                    ResolutionControl.dimensionRatio);
                confrimIcon.pixelInset = new Rect(0, 0, 200 *
                    ResolutionControl.dimensionRatio, 100 *
                    ResolutionControl.dimensionRatio);
            } else {
				loadLevel("Garage");
			}
		} else {
			//clear Slot availiblity
			int count = 0;

			while ( PlayerPrefs.GetInt("avaiableslot_"+1+"_"+count)==1)count++;
						
			// count is the length of the run of "avaiableslot_1_N" keys equal to 1, counted from N
			// = 0 up to the first key that is not 1; that run is then zeroed. For example, keys
			// 0–2 set and 3 unset give a count of 3.
			for(int i=0;i<count;i++)
				{
						PlayerPrefs.SetInt("avaiableslot_"+1+"_"+i,0);
				}
			// Clearing the name and then calling loadname resets the label to "Empty".
			PlayerPrefs.SetString("player"+1,string.Empty);
			deleteText.text=string.Empty;
			delPlayer = false;
			UIButton.enableButton(back.gameObject);
			loadname();
			
		}
		
	}
    #endregion
    #region UnityDelegate
    public void OnGUI ()
	{

	}

	/// <summary>
	/// Draws a name field limited to 25 characters at width/5 and 2/7 of the height, 3/5 wide and
	/// 1/14 tall, which at 960×640 with integer division is (192, 182, 576, 45). Outside name
	/// creation, the field is drawn at zero size.
	/// </summary>
	void typeInPlayerName ()
	{
		if (creatingPlayer) {
			username = GUI.TextField (new Rect (Screen.width / 5, Screen.height / 7 * 2, Screen.width / 5 * 3, Screen.height / 14), username, 25);
		} else {
			username = GUI.TextField (new Rect (0, 0, 0, 0), username, 25);
		}
				
	}
    #endregion
}
