// Stand-in for Unity's TextMesh (UnityEngine): the 3-D text keeps its string; the start's `show` prints it.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}
}
