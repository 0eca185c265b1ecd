// Stand-in for Unity's RenderSettings (UnityEngine): plain scene lighting values; nothing is drawn.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Material skybox { get; set; }
	}
}
