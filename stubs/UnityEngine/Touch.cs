// Stand-in for Unity's Touch and TouchPhase (UnityEngine): one finger's state in a frame, fed by the start's commands.
namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
