// Stand-in for Unity's TextAsset (UnityEngine): the text of a file under Assets/Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string m_text;
		internal TextAsset(string text) { m_text = text; }
		public string text { get { return m_text; } }
		public override string ToString() { return m_text; }
	}
}
