/*
 * Each option button carries a type that chooses both its starting toggle state and the
 * OptionScreenManager method it calls when pressed. Awake flips the toggle when music or sound is
 * off, graphics is Fastest, or control is Acc, so the button face matches the current setting.
 * Presses arrive through OnMouseUp, and also through FingerEnd outside the editor, so a click in
 * the editor is handled only once.
 */
using UnityEngine;

public class OptionScreen_Btn : MonoBehaviour
{
	public OptionScreenButtonType optionBtnType;
	public OptionScreenManager osm;
	
	void Awake()
	{
		// Types without a case here, such as Back or Reset, keep their prefab state.
		switch(optionBtnType)
		{
			case OptionScreenButtonType.Music:
				if(!AudioController.GetAudioController().isMusicOn)
					GetComponent<GUI3D_ToggleButton>().toggle();
				break;
			case OptionScreenButtonType.SFX:
				if(!AudioController.GetAudioController().isSoundOn)
					GetComponent<GUI3D_ToggleButton>().toggle();
				break;
			case OptionScreenButtonType.Graphic:
				if(QualitySettings.currentLevel == QualityLevel.Fastest)
					GetComponent<GUI3D_ToggleButton>().toggle();
				break;
			case OptionScreenButtonType.Control:
				if(CarControlSetting.GetControlMode() == CarControlMode.Acc)
					GetComponent<GUI3D_ToggleButton>().toggle();
				break;
		}
	}
	
	void OnMouseUp()
	{
		act();		
	}
	
	void FingerEnd(FingerTouch fingerTouch)
	{
		if(!Application.isEditor)
		act();
	}
	
	public void act()
	{
		switch(optionBtnType)
		{
			case OptionScreenButtonType.Music:
				osm.toggleMusic();
			break;
			case OptionScreenButtonType.SFX:
				osm.toggleSFX();
			break;
			case OptionScreenButtonType.Graphic:
				osm.toggleGraphics();
			break;
			case OptionScreenButtonType.Control:
				osm.changeControl();
			break;
			case OptionScreenButtonType.ControlMode:
				osm.changedControlMode();
			break;
			case OptionScreenButtonType.Back:
				osm.quit();
			break;
			case OptionScreenButtonType.ControlBack:
				osm.quitControlOption();
			break;
			case OptionScreenButtonType.GoToReset:
				osm.goToResetGame();
			break;
			case OptionScreenButtonType.CancelReset:
				osm.quitResetGameDialog();
			break;
			case OptionScreenButtonType.Reset:
				osm.resetGameConfirm();
			break;
		}
	}
}
