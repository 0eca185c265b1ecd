/*
 * Controls the front page menu. Awake immediately loads the Garage scene. Every 3D button press
 * goes to the purchase controller first. It reaches this page's own dialog handling only while
 * isShowingDialog is set. showDialog sets that flag and hideDialog clears it. The other public
 * methods open options, Game Center, the store page or the purchase flow.
 */
using UnityEngine;

public class FrontPage : MonoBehaviour 
{
	public TextMesh playText;
	private MainClass mainClass;
	
	public GameObject warningDialog;
	public GameObject warningConfirmButton;
	public GameObject btn_office;
	
	private string userName;
	private bool isShowingDialog = false;
	private DialogManager dialogManager = new DialogManager();
	
	void Awake ()
	{
		loadLevel("Garage");	
	}
	
	//Touchs
	public void gui3DButtonPressEnd(GameObject button)
	{
		// The purchase controller sees every press, whether or not one of this page's dialogs is
		// open.
		PurchaseViewController.sharedInstance.dialogGUI3DButtonPressEnd(button);
		
		if(isShowingDialog)
		{
			dialogGui3DButtonPressEnd(button);
		}
	}
	
	//Initializaton
	private void initPlayer()
	{
		mainClass.showProfileBar();
		mainClass.hideCarNameBar();
	}
	
	private void showDialog(GameObject dialog)
	{
		isShowingDialog = true;
		Debug.Log(dialog.name);
		dialogManager.showDialog(dialog);
	}
	
	private void hideDialog(GameObject dialog)
	{
		isShowingDialog = false;
		dialog.SetActiveRecursively(false);
	}
	
	//Dialog Controll
	private void dialogGui3DButtonPressEnd(GameObject button)
	{
		// The warning dialog closes only while it is active and the press came from its confirm
		// button. Any other press is ignored here.
		if(warningDialog.active && button.gameObject == warningConfirmButton)
		{
			hideDialog(warningDialog);
		}
	}
	
	//SceneController
	public void goToOpitions()
	{
		OptionScreenManager.GetInstance();
	}
	
	public void goToPlay()
	{
		// A fixed player name is saved before the Garage scene loads.
		mainClass.savePlayerName("player1");
		loadLevel("Garage");
	}
	
	public void goToGC()
	{
		GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
		Debug.Log("Game Center");
	}
	
	public void goToMoreGame()
	{
		// Opens the studio's App Store page through an itms-apps URL.
		Application.OpenURL("itms-apps://itunes.com/apps/examplestudio");
		Debug.Log("More Games");
	}
	
	private void loadLevel(string level)
	{
		LoadScene.LoadLevel(level);
	}
	
	public void goToBuyCP()
	{
		PurchaseViewController purchaseController = PurchaseViewController.sharedInstance;
		purchaseController.showDialog(purchaseController.buyWarningDialog);
		purchaseController.buyWarningTitle.GetComponent<TextMesh>().text = string.Empty;
		// The title is cleared and this page is set as the controller's delegate before init runs.
		purchaseController.controllerDelegate = this;
		purchaseController.init();
	}
}
