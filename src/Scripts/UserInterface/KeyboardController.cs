/*
 * A singleton created on first use and kept across scenes. Awake also makes any placed instance
 * the shared one. startGettingInput opens the keyboard, and Update polls it each frame, trimming
 * the text to lengthMax.
 */
using UnityEngine;

// Reads text from the on-screen keyboard for a listener, which gets
// onKeyboardValueDidChange(KeyboardController) on every change and onKeyboardDidStop(KeyboardController) when it closes.
public class KeyboardController : MonoBehaviour
{
	private static KeyboardController _sharedInstance;

	public static KeyboardController sharedInstance {
		get {
			if (_sharedInstance == null) {
				GameObject go = new GameObject("KeyboardController");
				DontDestroyOnLoad(go);
				_sharedInstance = go.AddComponent<KeyboardController>();
			}
			return _sharedInstance;
		}
	}

	public int lengthMax = 16;
	public bool isGettingInput = false;
	public string text = string.Empty;

	private MonoBehaviour _listener;
	private iPhoneKeyboard _keyboard;

	void Awake()
	{
		_sharedInstance = this;
	}

	public void startGettingInput(MonoBehaviour listener, string initialText)
	{
		_listener = listener;
		text = initialText;
		isGettingInput = true;
		// Calling this again while input is running replaces the listener and the keyboard, and
		// the old listener gets no onKeyboardDidStop.
		_keyboard = iPhoneKeyboard.Open(initialText);
	}

	void Update()
	{
		if (!isGettingInput) return;

		if (_listener == null) {	// the listener's scene is gone
			isGettingInput = false;
			return;
		}

		string value = _keyboard.text;
		// With lengthMax 16, typing 20 characters leaves text at the first 16, and typing past the
		// limit sends no further change.
		if (value.Length > lengthMax) {
			value = value.Substring(0, lengthMax);
		}
		if (value != text) {
			text = value;
			_listener.SendMessage("onKeyboardValueDidChange", this, SendMessageOptions.DontRequireReceiver);
		}

		// Done is checked after the last change is sent, so the listener sees the final text
		// before onKeyboardDidStop.
		if (_keyboard.done) {
			isGettingInput = false;
			_listener.SendMessage("onKeyboardDidStop", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
