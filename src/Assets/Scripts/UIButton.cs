using UnityEngine;

// A GUITexture button: reports the touches that begin and end on it.
public class UIButton : MonoBehaviour
{
	public delegate void UIButtonEventHandler(GUITexture gt);
	public static event UIButtonEventHandler UIButtonJustDown;
	public static event UIButtonEventHandler UIButtonJustUp;

	private int _fingerId = -1;

	void Update()
	{
		GUITexture gt = GetComponent<GUITexture>();
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				if (_fingerId == -1 && gt.HitTest(touch.position)) {
					_fingerId = touch.fingerId;
					if (UIButtonJustDown != null) UIButtonJustDown(gt);
				}
			} else if (touch.fingerId == _fingerId && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)) {
				_fingerId = -1;
				if (touch.phase == TouchPhase.Ended && gt.HitTest(touch.position) && UIButtonJustUp != null) {
					UIButtonJustUp(gt);
				}
			}
		}
	}

	public static void enableButton(GameObject button)
	{
		setButtonEnabled(button, true);
	}

	public static void disableButton(GameObject button)
	{
		setButtonEnabled(button, false);
	}

	// Works for GUITexture buttons (UIButton) and for 3-D buttons (GUI3DButton, e.g. the item icons of the factory).
	private static void setButtonEnabled(GameObject button, bool enable)
	{
		UIButton uiButton = button.GetComponent<UIButton>();
		if (uiButton != null) {
			uiButton.enabled = enable;
			uiButton._fingerId = -1;
		}
		GUI3DButton gui3DButton = button.GetComponent<GUI3DButton>();
		if (gui3DButton != null) {
			gui3DButton.isEnabled = enable;
		}
	}
}
