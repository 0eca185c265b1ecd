// Stand-in for Unity's Input and DeviceOrientation (UnityEngine): touches, mouse, keys and tilt come from the start's commands.
namespace UnityEngine
{
	public sealed class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;
		public static Touch[] touches { get { return (Touch[])EngineHost.touches.Clone(); } }
		public static int touchCount { get { return EngineHost.touches.Length; } }
		public static Touch GetTouch(int index) { return EngineHost.touches[index]; }

		// The mouse follows the pointer: button 0 is down while a finger touches, as Unity reports a touch.
		public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && EngineHost.mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && EngineHost.mouseUp; }

		public static bool GetKey(KeyCode key) { return key != KeyCode.None && EngineHost.keyNow == key; }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key); }
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && EngineHost.keyUp == key; }
		public static bool GetKey(string name) { return GetKey(EngineHost.ParseKey(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(EngineHost.ParseKey(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(EngineHost.ParseKey(name)); }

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

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
}
