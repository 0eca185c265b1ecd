// Stand-in for Unity's coroutine types (UnityEngine): YieldInstruction, Coroutine, WaitForSeconds, WaitForFixedUpdate,
// and the scheduler that resumes coroutines once a frame after Update.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		string name;            // set after the first step, so StopCoroutine(name) inside that step doesn't stop it
		internal bool done;
		int lastFrame;
		float resumeAt;         // scaled time, for WaitForSeconds
		WWW waitFor;

		Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.m_gameObject.notifiedActive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(owner, routine);
			running.Add(co);
			co.Resume();
			co.name = name;
			return co;
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach (var co in running)
				if (co.owner == (object)owner && (name == null || co.name == name)) co.done = true;
		}

		internal static void Clear() { running.Clear(); }

		// Once a frame, after Update: resume every coroutine whose wait is over.
		internal static void ResumeAll()
		{
			foreach (var co in running.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.m_gameObject.notifiedActive) { co.done = true; continue; }
				if (co.lastFrame >= Time.frameCount) continue;
				if (co.waitFor != null && !co.waitFor.isDone) continue;
				if (co.resumeAt > 0f && Time.time < co.resumeAt) continue;
				co.Resume();
			}
			running.RemoveAll(co => co.done);
		}

		void Resume()
		{
			lastFrame = Time.frameCount;
			waitFor = null;
			resumeAt = 0f;
			while (!done)
			{
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { done = true; return; }
					continue;
				}
				var current = top.Current;
				if (current is IEnumerator nested) { stack.Push(nested); continue; }
				// Any other yielded value, such as a Coroutine or a WaitForFixedUpdate, only waits
				// for the next frame's pass after Update in this stub; Unity waits for that
				// coroutine to finish, or for the next FixedUpdate.
				if (current is WaitForSeconds wait) resumeAt = Time.time + Math.Max(wait.seconds, 1e-6f);
				else if (current is WWW www) waitFor = www;
				return;
			}
		}
	}
}
