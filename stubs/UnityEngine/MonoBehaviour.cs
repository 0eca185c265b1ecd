// Stand-in for Unity's MonoBehaviour (UnityEngine), plain and in-process: coroutines, Invoke and the state the frame loop keeps.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Passes coroutines to Coroutine and invokes to EngineHost; a name not found logs an error and
	/// gives null.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledSent;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			object result;
			if (!EngineHost.TryCall(this, methodName, null, false, out result))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return result is IEnumerator routine ? Coroutine.Start(this, routine, methodName) : null;
		}

		public void StopCoroutine(string methodName) { Coroutine.Stop(this, methodName); }

		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
	}
}
