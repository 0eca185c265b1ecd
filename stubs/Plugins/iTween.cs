// Stand-in for Bob Berkebile's iTween: one component per tween on the tweened object, driven by its Update over game
// time (or real time with ignoretimescale); callbacks go out by SendMessage. Easing is linear for every ease type.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	public enum LoopType { none, pingPong }

	static readonly List<iTween> tweens = new List<iTween>();
	static readonly System.Random random = new System.Random();

	string kind;                       // type + method, as iTween names them: "moveto", "shakescale", "valuefloat" …
	Hashtable args;                    // the caller's arguments, keys in lower case
	float time, delay, waited, elapsed, lastRealTime;
	bool realTime, local, running, done;
	LoopType loopType;
	Vector3 from, to, applied;
	float fromValue, toValue;
	Color fromColor, toColor;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "moveto"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, "moveadd"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scaleto"); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotateadd"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "valuefloat"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shakeposition"); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, args, "shakescale"); }

	// On the renderer's material colour (a TextMesh's too); the children get their own tween unless includechildren is false.
	public static void ColorTo(GameObject target, Hashtable args)
	{
		args = Clean(args);
		if (!args.Contains("includechildren") || Convert.ToBoolean(args["includechildren"]))
			foreach (Transform child in target.transform)
			{
				Hashtable copy = (Hashtable)args.Clone();
				copy["ischild"] = true;
				ColorTo(child.gameObject, copy);
			}
		Launch(target, args, "colorto");
	}

	// The alpha comes from to; a from value sets the alpha it starts at.
	public static void FadeTo(GameObject target, Hashtable args)
	{
		args = Clean(args);
		args["a"] = args["to"];
		ColorTo(target, args);
	}

	public static void Stop()
	{
		foreach (iTween tween in Live()) tween.Dispose();
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in Live())
			if (tween.gameObject == target) tween.Dispose();
	}

	// type: a case-insensitive prefix of the tween's type and method ("ScaleTo", "scale", "shake").
	public static void Stop(GameObject target, string type)
	{
		foreach (iTween tween in Live())
			if (tween.gameObject == target && tween.kind.StartsWith(type, StringComparison.OrdinalIgnoreCase)) tween.Dispose();
	}

	static iTween[] Live()
	{
		tweens.RemoveAll(t => t == null);
		return tweens.ToArray();
	}

	static Hashtable Clean(Hashtable args)
	{
		Hashtable clean = new Hashtable(args.Count);
		foreach (DictionaryEntry entry in args) clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		return clean;
	}

	static void Launch(GameObject target, Hashtable args, string kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = Clean(args);
		tween.time = tween.Float("time", 1f);
		tween.delay = tween.Float("delay", 0f);
		tween.realTime = tween.Bool("ignoretimescale");
		tween.local = tween.Bool("islocal");
		tween.loopType = tween.args["looptype"] is LoopType ? (LoopType)tween.args["looptype"] : LoopType.none;
		tween.lastRealTime = Time.realtimeSinceStartup;
		tweens.Add(tween);
	}

	float Float(string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }
	bool Bool(string key) { return args.Contains(key) && Convert.ToBoolean(args[key]); }

	// The named vector, or the base with x, y, z put in where given.
	Vector3 Vector(string key, Vector3 start)
	{
		if (args[key] is Vector3) return (Vector3)args[key];
		return new Vector3(Float("x", start.x), Float("y", start.y), Float("z", start.z));
	}

	Space space { get { return args["space"] is Space ? (Space)args["space"] : Space.Self; } }
	string ColorName { get { return args.Contains("namedcolorvalue") ? args["namedcolorvalue"].ToString() : "_Color"; } }

	void Update()
	{
		if (done) return;
		float now = Time.realtimeSinceStartup;
		float dt = realTime ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;
		if (!running)
		{
			waited += dt;
			if (waited < delay - 1e-4f) return;
			Begin();
			if (done) return;
			dt = waited - delay;
		}
		elapsed += dt;
		float p = time <= 0f ? 1f : elapsed / time;
		bool end = loopType == LoopType.none && elapsed >= time - 1e-4f;
		if (end) p = 1f;
		else if (loopType == LoopType.pingPong) { float cycle = Mathf.Floor(p); p -= cycle; if (cycle % 2f == 1f) p = 1f - p; }
		Apply(p);
		CallBack("onupdate", kind == "valuefloat" ? (object)Lerp(fromValue, toValue, p) : null);
		if (end && !done)
		{
			Dispose();
			CallBack("oncomplete", null);
		}
	}

	// When the delay is over: read where the object is now, make way for an older tween of the same kind, onstart.
	void Begin()
	{
		Transform t = transform;
		switch (kind)
		{
		case "moveto":
			from = local ? t.localPosition : t.position;
			to = Vector("position", from);
			break;
		case "scaleto":
			from = t.localScale;
			to = Vector("scale", from);
			break;
		case "shakeposition":
			from = local ? t.localPosition : t.position;
			to = Vector("amount", Vector3.zero);
			break;
		case "shakescale":
			from = t.localScale;
			to = Vector("amount", Vector3.zero);
			break;
		case "colorto":
			Renderer r = renderer;
			fromColor = toColor = r != null ? r.material.GetColor(ColorName) : Color.white;
			toColor.a = Float("a", toColor.a);
			if (args.Contains("from")) fromColor.a = Float("from", fromColor.a);
			break;
		case "valuefloat":
			fromValue = Float("from", 0f);
			toValue = Float("to", 0f);
			break;
		default:                       // moveby, moveadd, rotateadd: an amount added over the time
			to = Vector("amount", Vector3.zero);
			applied = Vector3.zero;
			break;
		}
		if (args.Contains("speed"))
		{
			float distance = kind == "valuefloat" ? Mathf.Abs(toValue - fromValue) : kind.EndsWith("to") ? (to - from).magnitude : to.magnitude;
			time = distance / Float("speed", 1f);
		}
		foreach (iTween other in Live())
		{
			if (other == this || !other.running || other.done || other.kind != kind || kind == "valuefloat" || other.gameObject != gameObject) continue;
			if (SameArgs(other.args, args)) { Dispose(); return; }   // the same tween is already running: it goes on
			other.Dispose();
		}
		running = true;
		CallBack("onstart", null);
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry entry in a)
			if (!b.Contains(entry.Key) || !Equals(entry.Value, b[entry.Key])) return false;
		return true;
	}

	void Apply(float p)
	{
		Transform t = transform;
		switch (kind)
		{
		case "moveto":
			if (local) t.localPosition = Vector3.Lerp(from, to, p); else t.position = Vector3.Lerp(from, to, p);
			break;
		case "scaleto":
			t.localScale = Vector3.Lerp(from, to, p);
			break;
		case "moveby":
		case "moveadd":
		case "rotateadd":
			Vector3 step = to * p - applied;
			applied = to * p;
			if (kind == "rotateadd") t.Rotate(step, space); else t.Translate(step, space);
			break;
		case "shakeposition":
		case "shakescale":
			Vector3 shaken = from + new Vector3(Shake(to.x, p), Shake(to.y, p), Shake(to.z, p));
			if (kind == "shakescale") t.localScale = shaken;
			else if (local) t.localPosition = shaken;
			else t.position = shaken;
			break;
		case "colorto":
			Renderer r = renderer;
			if (r != null)
				r.material.SetColor(ColorName, new Color(Lerp(fromColor.r, toColor.r, p), Lerp(fromColor.g, toColor.g, p),
					Lerp(fromColor.b, toColor.b, p), Lerp(fromColor.a, toColor.a, p)));
			break;
		}
	}

	// A random offset within the amount, dying away to none at the end.
	static float Shake(float amount, float p)
	{
		float range = Mathf.Abs(amount) * (1f - p);
		return ((float)random.NextDouble() * 2f - 1f) * range;
	}

	static float Lerp(float a, float b, float p) { return a + (b - a) * p; }

	// Sent by name to the tweened object or to <name>target, with the value of a ValueTo; never from a child.
	void CallBack(string name, object value)
	{
		if (!args.Contains(name) || args.Contains("ischild")) return;
		GameObject target = args.Contains(name + "target") ? (GameObject)args[name + "target"] : gameObject;
		if (target != null) target.SendMessage((string)args[name], value, SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		done = true;
		tweens.Remove(this);
		Destroy(this);
	}

	void OnDestroy() { tweens.Remove(this); }
}
