// Stand-in for Unity 3's on-screen keyboard iPhoneKeyboard (UnityEngine): Open shows a keyboard;
// the start's `type TEXT` command puts TEXT into the open keyboard, and a frame later it is done and closes.
namespace UnityEngine
{
	public class iPhoneKeyboard
	{
		internal static iPhoneKeyboard current;

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; internal set; }

		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;

		public static iPhoneKeyboard Open(string text)
		{
			if (current != null) current.active = false;
			current = new iPhoneKeyboard { text = text ?? "", active = true };
			return current;
		}
	}
}
