// Stand-in for the native side of the Prime31 plug-ins: their answers come back on a later frame, as UnitySendMessage's
// would, run by one hidden object kept across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class PluginAnswers : MonoBehaviour
{
	static PluginAnswers runner;
	static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

	internal static void Later(Action answer)
	{
		if (runner == null)
		{
			queue.Clear();                 // answers left over from an engine that was reset
			GameObject go = new GameObject("PluginAnswers");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<PluginAnswers>();
		}
		queue.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
	}

	void Update()
	{
		List<KeyValuePair<int, Action>> due = queue.FindAll(a => a.Key < Time.frameCount);
		queue.RemoveAll(a => a.Key < Time.frameCount);
		foreach (KeyValuePair<int, Action> a in due) a.Value();
	}
}
