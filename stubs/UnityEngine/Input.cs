// Stand-in for Unity's Input and DeviceOrientation (UnityEngine): touches, keys and tilt come from the start's commands.
namespace UnityEngine
{
	public sealed class Input
	{
		public static Touch[] touches { get { return (Touch[])EngineHost.touches.Clone(); } }
		public static int touchCount { get { return EngineHost.touches.Length; } }
		public static Touch GetTouch(int index) { return EngineHost.touches[index]; }

		public static bool GetKey(KeyCode key) { return key != KeyCode.None && EngineHost.keyNow == key; }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key); }
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && EngineHost.keyUp == key; }

		// Keyboard axes from the key of this frame (arrows or WASD); no smoothing.
		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
			if (axisName == "Vertical") return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
			return 0f;
		}
		static float Axis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }

		public static Vector3 acceleration { get { return EngineHost.Acceleration; } }
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
	}

	public enum DeviceOrientation { LandscapeLeft, LandscapeRight }
}
