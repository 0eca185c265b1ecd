// Stand-in for Unity's Screen and ScreenOrientation (UnityEngine): a 960 x 640 landscape screen from the first moment.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
}
