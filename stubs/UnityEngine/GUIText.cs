// Stand-in for Unity's GUIText (UnityEngine): the screen text keeps its string; the start's `show` prints it.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}
}
