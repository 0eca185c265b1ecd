// Stand-in for Unity's QualitySettings and QualityLevel (UnityEngine): the current level only, Simple at the start.
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static QualityLevel currentLevel { get; set; } = QualityLevel.Simple;
	}

	/// <summary>
	/// In Unity, Fast comes between Fastest and Simple, so Simple is 2 there but 1 here.
	/// </summary>
	public enum QualityLevel { Fastest, Simple }
}
