using UnityEngine;

// A 3-D button with two states (on / off), each with its own label; a tap or toggle() switches it.
// The option screen's control toggle shows CarControlMode names: onLabel "Touch", offLabel "Acc", toggleOnTouch false.
public class GUI3D_ToggleButton : GUI3D_Button
{
	public TextMesh text;
	public string onLabel = "On";
	public string offLabel = "Off";
	public bool toggleOnTouch = true;
	public bool isOn = true;

	void Awake()
	{
		updateLook();
	}

	public override void TouchCompleteAction()
	{
		if (toggleOnTouch) {
			toggle();
		}
	}

	public void toggle()
	{
		isOn = !isOn;
		updateLook();
	}

	private void updateLook()
	{
		if (text != null) {
			text.text = isOn ? onLabel : offLabel;
		}
	}
}
