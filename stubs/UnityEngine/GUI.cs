// Stand-in for Unity's immediate-mode GUI (UnityEngine): nothing is drawn; a text field holds what the start's
// `type` command gave, once one was given.
namespace UnityEngine
{
	public class GUI
	{
		public static string TextField(Rect position, string text, int maxLength)
		{
			string s = EngineHost.TypedText ?? text;
			return s != null && maxLength >= 0 && s.Length > maxLength ? s.Substring(0, maxLength) : s;
		}
	}
}
