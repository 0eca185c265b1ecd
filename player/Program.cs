// The start: Unity's part for the game. Registers every scene and prefab builder, opens "GameInitialization", then runs
// the commands of README.md, one a line from standard input, until `quit` or the end of the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	const int SettleFrames = 10;   // run after each command that acts, so that its effect shows (1/3 s of game time)

	static int Main()
	{
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") { Console.WriteLine("> quit"); break; }
			Command(line);
		}
		EngineHost.Quit();
		return 0;
	}

	// What a start does before the first command (an in-process test may call it too).
	public static void Boot()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		EngineHost.LogSink = line => Console.WriteLine("log: " + line);
		// Builders: every static class of this assembly with `public static void Register()`.
		foreach (Type t in typeof(Program).Assembly.GetTypes().Where(t => t.IsAbstract && t.IsSealed).OrderBy(t => t.FullName))
			t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes)?.Invoke(null, null);
		EngineHost.LoadLevel("GameInitialization");
		Settle();
	}

	// One command line, echoed as "> line"; a failure is printed and the start goes on.
	public static void Command(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		Console.WriteLine("> " + line);
		try { Execute(line); }
		catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).ToString().Split('\n')[0].Trim()); }
	}

	static void Settle()
	{
		while (EngineHost.GesturePending) EngineHost.Step();
		for (int i = 0; i < SettleFrames; i++) EngineHost.Step();
	}

	static void Execute(string line)
	{
		List<string> a = Split(line);
		string cmd = a[0], rest = line.Substring(cmd.Length).Trim();
		string name = a.Count == 2 ? a[1] : rest;   // the rest of the line, or one quoted name
		GameObject go, other;
		switch (cmd)
		{
			case "show": Show(); return;
			case "wait": EngineHost.Run(Num(a[1])); return;
			case "load": EngineHost.LoadLevel(rest); break;
			case "tap":
			case "press":
				bool twice = cmd == "tap" && a.Count > 2 && a[a.Count - 1] == "2";   // `tap NAME 2`: a double tap
				if ((go = Find(twice ? Join(a, 1, a.Count - 1) : name)) == null) return;
				Console.WriteLine("pointer: " + go.name + " at " + (cmd == "tap" ? EngineHost.Tap(go) : EngineHost.Press(go)));
				if (twice) { while (EngineHost.GesturePending) EngineHost.Step(); EngineHost.Tap(go); }
				break;
			case "release":
				go = null;
				if (rest.Length > 0 && (go = Find(name)) == null) return;
				if (!EngineHost.Release(go)) Console.WriteLine("nothing pressed");
				break;
			case "drag":
				if ((go = Find(Join(a, 1, a.Count - 2))) == null) return;
				Console.WriteLine("pointer: " + go.name + " at " + EngineHost.Drag(go, Num(a[a.Count - 2]), Num(a[a.Count - 1])));
				break;
			case "type":
				if (!EngineHost.Type(rest)) Console.WriteLine("no keyboard open (GUI text fields get it)");
				break;
			case "key": EngineHost.Key(EngineHost.ParseKey(rest)); break;
			case "tilt": EngineHost.Acceleration = new Vector3(Num(a[1]), Num(a[2]), Num(a[3])); break;
			case "ground": EngineHost.Grounded = rest != "off"; break;
			case "move":
			case "turn":
				if ((go = Find(Join(a, 1, a.Count - 3))) == null) return;
				var v = new Vector3(Num(a[a.Count - 3]), Num(a[a.Count - 2]), Num(a[a.Count - 1]));
				if (cmd == "move") go.transform.position += v; else go.transform.Rotate(v, Space.World);
				break;
			case "contact":
				string first = name, second = null;
				if (a.Count > 2 && Find(name, true) == null) { first = a[1]; second = Join(a, 2, a.Count); }
				if ((go = Find(first)) == null) return;
				if ((other = second != null ? Find(second) : CarBody()) == null) return;
				Contact(go, other);
				break;
			default: Console.WriteLine("unknown command: " + cmd); return;
		}
		Settle();
	}

	// Unity's messages for a contact that no simulation makes: OnTriggerEnter both ways (with the other side's collider),
	// and OnCollisionEnter to both when neither collider is a trigger. An object in contact with itself (the car body
	// with the ground, say) gets OnCollisionEnter only.
	static void Contact(GameObject a, GameObject b)
	{
		const SendMessageOptions quiet = SendMessageOptions.DontRequireReceiver;
		if (a == b) { a.SendMessage("OnCollisionEnter", quiet); return; }
		Collider ca = ColliderOf(a), cb = ColliderOf(b);
		if (ca == null || cb == null) Console.WriteLine("no collider on " + (ca == null ? a.name : b.name));
		a.SendMessage("OnTriggerEnter", cb, quiet);
		b.SendMessage("OnTriggerEnter", ca, quiet);
		if (!(ca != null && ca.isTrigger) && !(cb != null && cb.isTrigger))
		{
			a.SendMessage("OnCollisionEnter", quiet);
			b.SendMessage("OnCollisionEnter", quiet);
		}
	}

	// The object's own collider, else the first one below it; wheels don't count.
	static Collider ColliderOf(GameObject go)
	{
		return go.GetComponents<Collider>().Concat(go.GetComponentsInChildren<Collider>()).FirstOrDefault(c => !(c is WheelCollider));
	}

	// The active object that carries the game's CarBody component (found by name, so the start needs no compile-time tie).
	static GameObject CarBody()
	{
		Type type = AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetType("CarBody")).FirstOrDefault(t => t != null);
		Component body = type != null ? (Component)UnityEngine.Object.FindObjectOfType(type) : null;
		if (body == null) Console.WriteLine("no car body");
		return body != null ? body.gameObject : null;
	}

	// NAME: an active object's name, or a path of names "a/b/c" (c, child of b, child of a); "NAME#k" is the k-th such
	// object in creation order (1-based), else the first.
	static GameObject Find(string spec, bool quiet = false)
	{
		int k = 1, hash = spec.LastIndexOf('#');
		string path = spec;
		if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out k)) path = spec.Substring(0, hash); else k = 1;
		string[] parts = path.Trim('/').Split('/');
		var all = EngineHost.SceneObjects.Where(g => Matches(g.transform, parts)).ToList();
		var active = all.Where(g => g.activeInHierarchy).ToList();
		if (k >= 1 && k <= active.Count) return active[k - 1];
		if (!quiet) Console.WriteLine("no object " + spec + (all.Count > active.Count ? " (inactive)" : ""));
		return null;
	}

	static bool Matches(Transform t, string[] parts)
	{
		for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
			if (t == null || t.name != parts[i]) return false;
		return true;
	}

	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	// The scene, what can be touched (objects with an enabled collider or GUITexture), then every text, each in creation order.
	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		var objs = EngineHost.SceneObjects.Where(g => g.activeInHierarchy).ToList();
		foreach (GameObject g in objs)
			if (g.GetComponents<Collider>().Any(c => c.enabled && !(c is WheelCollider)) || g.GetComponents<GUITexture>().Any(t => t.enabled))
				Console.WriteLine("touch: " + g.name + " | " + PathOf(g.transform));
		foreach (GameObject g in objs)
		{
			Renderer r = g.GetComponent<Renderer>();   // a TextMesh is drawn by its object's renderer, when there is one
			foreach (TextMesh tm in g.GetComponents<TextMesh>()) if (r == null || r.enabled) ShowText(g, tm.text);
			foreach (GUIText gt in g.GetComponents<GUIText>()) if (gt.enabled) ShowText(g, gt.text);
		}
	}

	static void ShowText(GameObject g, string text)
	{
		Console.WriteLine("text: " + g.name + " | " + PathOf(g.transform) + " | " + (text ?? "").Replace("\r", "").Replace("\n", "\\n"));
	}

	// Words of a line; "double quotes" keep spaces in a name.
	static List<string> Split(string line)
	{
		var words = new List<string>();
		for (int i = 0; i < line.Length;)
		{
			if (line[i] == ' ') { i++; continue; }
			int end = line[i] == '"' ? line.IndexOf('"', i + 1) : line.IndexOf(' ', i);
			if (end < 0) end = line.Length;
			words.Add(line[i] == '"' ? line.Substring(i + 1, end - i - 1) : line.Substring(i, end - i));
			i = end + 1;
		}
		return words;
	}

	static string Join(List<string> words, int from, int to) { return string.Join(" ", words.Skip(from).Take(to - from)); }

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
