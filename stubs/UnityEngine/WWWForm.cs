// Stand-in for Unity's WWWForm (UnityEngine): nothing is kept, since nothing is ever sent (there is no network).
namespace UnityEngine
{
	public class WWWForm
	{
		/// <summary>
		/// Fields are dropped here, unlike Unity, where AddField adds them to the form.
		/// </summary>
		public void AddField(string fieldName, string value) { }
	}
}
