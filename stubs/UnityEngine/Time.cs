// Stand-in for Unity's Time (UnityEngine): frames of EngineHost.FrameTime game seconds; nothing waits for the wall clock.
namespace UnityEngine
{
	public sealed class Time
	{
		internal static float levelLoadTime;

		public static float time { get; internal set; }
		public static float deltaTime { get { return timeScale == 0f ? 0f : EngineHost.FrameTime * timeScale; } }
		public static float timeScale { get; set; } = 1f;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}
}
