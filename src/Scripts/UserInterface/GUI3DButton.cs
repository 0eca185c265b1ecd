using UnityEngine;

// A 3-D button handled by a view controller: its presses go to buttonDelegate's
// gui3DButtonPressBegin / gui3DButtonPressEnd / gui3DButtonPressCancel(GameObject button).
public class GUI3DButton : GUI3D_Button
{
	public static MonoBehaviour buttonDelegate;

	public bool isEnabled = true;

	void FingerBegin(FingerTouch fingerTouch)
	{
		sendToDelegate("gui3DButtonPressBegin");
	}

	void FingerCancel()
	{
		sendToDelegate("gui3DButtonPressCancel");
	}

	public override void TouchCompleteAction()
	{
		sendToDelegate("gui3DButtonPressEnd");
	}

	private void sendToDelegate(string message)
	{
		if (isEnabled && buttonDelegate != null) {
			buttonDelegate.SendMessage(message, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
