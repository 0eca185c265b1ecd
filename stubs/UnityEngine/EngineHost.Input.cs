// Stand-in host (not a Unity name), input half: the start's commands put fingers, keys, tilt, typed text and the wheels'
// ground contact here; every frame the fingers advance (Began, Moved/Stationary, Ended) and Input reads the result.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		class Finger
		{
			public int id;
			public GameObject target;
			public Vector2 pos, delta;
			public TouchPhase phase = TouchPhase.Began;
			public bool held;
			public readonly Queue<(TouchPhase phase, Vector2 delta)> plan = new Queue<(TouchPhase, Vector2)>();
		}

		static readonly List<Finger> fingers = new List<Finger>();
		internal static Touch[] touches = new Touch[0];
		internal static KeyCode keyNow, keyUp;
		static KeyCode keyNext;
		static int keyboardDoneIn;

		public static Vector3 Acceleration = new Vector3(0f, 0f, -1f);
		public static bool Grounded = true;
		public static string TypedText;   // what GUI.TextField returns once `type` was used

		// Frames a gesture still has to play (the start steps until none are left).
		public static bool GesturePending { get { return fingers.Any(f => f.plan.Count > 0); } }

		// Each gesture returns the screen point where its finger comes down.
		public static Vector2 Tap(GameObject target)
		{
			Finger f = AddFinger(target, false);
			f.plan.Enqueue((TouchPhase.Ended, Vector2.zero));
			return f.pos;
		}
		public static Vector2 Press(GameObject target) { return AddFinger(target, true).pos; }

		// Lifts the finger held on target (null: every held finger); false if there was none.
		public static bool Release(GameObject target)
		{
			bool any = false;
			foreach (Finger f in fingers)
				if (f.held && ((object)target == null || ReferenceEquals(f.target, target)))
				{
					f.held = false;
					f.plan.Enqueue((TouchPhase.Ended, Vector2.zero));
					any = true;
				}
			return any;
		}

		public static Vector2 Drag(GameObject target, float dx, float dy)
		{
			Finger f = AddFinger(target, false);
			for (int i = 0; i < 5; i++) f.plan.Enqueue((TouchPhase.Moved, new Vector2(dx / 5f, dy / 5f)));
			f.plan.Enqueue((TouchPhase.Ended, Vector2.zero));
			return f.pos;
		}

		static Finger AddFinger(GameObject target, bool held)
		{
			int id = 0;
			while (fingers.Any(f => f.id == id)) id++;
			var finger = new Finger { id = id, target = target, pos = ScreenPointOf(target), held = held };
			finger.plan.Enqueue((TouchPhase.Began, Vector2.zero));
			fingers.Add(finger);
			return finger;
		}

		// The pointer's position on an object: the centre of its GUITexture; else its collider's centre (or its position)
		// as seen by the deepest enabled camera whose culling mask has its layer and that has it in view; else the screen
		// centre. Nudged by 8 px while another finger is at the same place, so that every finger's point stays its own.
		internal static Vector2 ScreenPointOf(GameObject target)
		{
			Vector2 p = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
			GUITexture gt = target.GetComponent<GUITexture>();
			Collider col = target.GetComponentInChildren<Collider>();
			if (gt != null)
			{
				Rect r = gt.GetScreenRect();
				p = new Vector2(r.x + r.width * 0.5f, r.y + r.height * 0.5f);
			}
			else
			{
				Vector3 world = col != null ? col.bounds.center : target.transform.position;
				foreach (Camera cam in Camera.allCameras)
				{
					if ((cam.cullingMask & (1 << target.layer)) == 0) continue;
					Vector3 s = cam.WorldToScreenPoint(world);
					Rect r = cam.pixelRect;
					if (s.z > 0f && s.x >= r.x && s.x <= r.x + r.width && s.y >= r.y && s.y <= r.y + r.height) { p = s; break; }
				}
			}
			while (fingers.Any(f => (f.pos - p).sqrMagnitude < 1f)) p += new Vector2(8f, 8f);
			return p;
		}

		// The object the pointer is on, when a finger touches at that screen point (within half a pixel).
		internal static GameObject PointerTarget(Vector3 screenPosition)
		{
			foreach (Finger f in fingers)
				if (Math.Abs(f.pos.x - screenPosition.x) < 0.5f && Math.Abs(f.pos.y - screenPosition.y) < 0.5f) return f.target;
			return null;
		}

		public static void Key(KeyCode key) { keyNext = key; }

		// Key names as Unity's Input.GetKey(string) spells them ("space", "escape", "up", "a"), or KeyCode names.
		public static KeyCode ParseKey(string name)
		{
			switch (name.ToLowerInvariant())
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "enter": return KeyCode.Return;
			}
			KeyCode k;
			if (Enum.TryParse(name, true, out k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		// The open on-screen keyboard gets the text at once and is done a frame later; false if none was open.
		public static bool Type(string text)
		{
			TypedText = text;
			iPhoneKeyboard kb = iPhoneKeyboard.current;
			if (kb == null || !kb.active) return false;
			kb.text = text;
			keyboardDoneIn = 2;
			return true;
		}

		static partial void BeginFrameInput()
		{
			foreach (Finger f in fingers)
			{
				if (f.plan.Count > 0) (f.phase, f.delta) = f.plan.Dequeue();
				else { f.phase = TouchPhase.Stationary; f.delta = Vector2.zero; }
				f.pos += f.delta;
			}
			touches = fingers.Select(f => new Touch { fingerId = f.id, position = f.pos, deltaPosition = f.delta, phase = f.phase }).ToArray();
			keyUp = keyNow;
			keyNow = keyNext;
			keyNext = KeyCode.None;
			if (keyboardDoneIn > 0 && --keyboardDoneIn == 0 && iPhoneKeyboard.current != null)
			{
				iPhoneKeyboard.current.done = true;
				iPhoneKeyboard.current.active = false;
			}
		}

		// For EngineHost.Reset: no fingers, keys, tilt, keyboard or typed text; wheels on the ground.
		internal static void ResetInput()
		{
			fingers.Clear();
			touches = new Touch[0];
			keyNow = keyUp = keyNext = KeyCode.None;
			keyboardDoneIn = 0;
			iPhoneKeyboard.current = null;
			Acceleration = new Vector3(0f, 0f, -1f);
			Grounded = true;
			TypedText = null;
		}

		// A finger that ended this frame is gone afterwards.
		static partial void EndFrameInput() { fingers.RemoveAll(f => f.phase == TouchPhase.Ended); }
	}
}
