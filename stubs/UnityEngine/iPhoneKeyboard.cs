// Stand-in for Unity 3's on-screen keyboard iPhoneKeyboard and iPhoneKeyboardType (UnityEngine): Open shows a keyboard;
// the start's `type TEXT` command puts TEXT into the open keyboard, and a frame later it is done and closes.
namespace UnityEngine
{
	public class iPhoneKeyboard
	{
		internal static iPhoneKeyboard current;

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; internal set; }
		public bool wasCanceled { get { return false; } }

		public static bool visible { get { return current != null && current.active; } }
		public static Rect area { get { return visible ? new Rect(0f, 0f, Screen.width, Screen.height * 0.4f) : new Rect(0f, 0f, 0f, 0f); } }
		public static bool hideInput { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;

		public static iPhoneKeyboard Open(string text) { return Open(text, iPhoneKeyboardType.Default, true, false, false, false, ""); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType) { return Open(text, keyboardType, true, false, false, false, ""); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection) { return Open(text, keyboardType, autocorrection, false, false, false, ""); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline) { return Open(text, keyboardType, autocorrection, multiline, false, false, ""); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) { return Open(text, keyboardType, autocorrection, multiline, secure, false, ""); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) { return Open(text, keyboardType, autocorrection, multiline, secure, alert, ""); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			if (current != null) current.active = false;
			current = new iPhoneKeyboard { text = text ?? "", active = true };
			return current;
		}
	}

	public enum iPhoneKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
}
