// Stand-in for Unity's WWW (UnityEngine): never reaches a network; it finishes with the error "no network" one second
// after it was made, never in the same frame.
using System;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly float doneAt;
		readonly int frame;

		public WWW(string url) { doneAt = Time.realtimeSinceStartup + 1f; frame = Time.frameCount; }
		public WWW(string url, WWWForm form) : this(url) { }

		public bool isDone { get { return Time.frameCount > frame && Time.realtimeSinceStartup >= doneAt - 1e-4f; } }
		public string error { get { return isDone ? "no network" : null; } }
		public string text { get { return ""; } }
		public void Dispose() { }
	}
}
