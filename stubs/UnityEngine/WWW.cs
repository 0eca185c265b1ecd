// Stand-in for Unity's WWW (UnityEngine): never reaches a network; it finishes with the error "no network" one second
// after it was made, never in the same frame.
using System;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly float doneAt;
		readonly int frame;

		public WWW(string url) { this.url = url; doneAt = Time.realtimeSinceStartup + 1f; frame = Time.frameCount; }
		public WWW(string url, WWWForm form) : this(url) { }
		public WWW(string url, byte[] postData) : this(url) { }

		public string url { get; private set; }
		public bool isDone { get { return Time.frameCount > frame && Time.realtimeSinceStartup >= doneAt - 1e-4f; } }
		public string error { get { return isDone ? "no network" : null; } }
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public void Dispose() { }
	}
}
