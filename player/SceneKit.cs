// Small helpers for the scene and prefab builders: objects, box colliders, texts, buttons, dialogs, the UI camera and the
// FingerManager, and components with inspector values.
using System;
using System.Reflection;
using UnityEngine;

public static class SceneKit
{
	public const int UiLayer = 5;

	// A new object under parent (null: a root) at a local position; layer -1 takes the parent's layer (0 for a root).
	public static GameObject Make(string name, Transform parent = null, Vector3 localPosition = default, string tag = null, int layer = -1)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		if (tag != null) go.tag = tag;
		go.layer = layer >= 0 ? layer : parent != null ? parent.gameObject.layer : 0;
		return go;
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	public static TextMesh Text(GameObject go, string text)
	{
		var tm = go.AddComponent<TextMesh>();
		tm.text = text;
		return tm;
	}

	// A text with a MeshRenderer (iTween fades a text through its renderer's material).
	public static TextMesh FadingText(string name, Transform parent, Vector3 localPosition, string text)
	{
		GameObject go = Make(name, parent, localPosition);
		go.AddComponent<MeshRenderer>();
		return Text(go, text);
	}

	// A button: a collider (1.6 × 0.8 × 0.2 unless sized) and its label (null: none) on one object.
	public static GameObject Button(string name, Transform parent, Vector3 localPosition, string label, float width = 1.6f, float height = 0.8f, float depth = 0.2f)
	{
		GameObject go = Make(name, parent, localPosition);
		Box(go, new Vector3(width, height, depth));
		if (label != null) Text(go, label);
		return go;
	}

	// A view controller's 3-D button (2.4 × 0.8 × 0.2 unless sized): its presses go to GUI3DButton.buttonDelegate.
	public static GameObject Gui3DButton(string name, Transform parent, Vector3 localPosition, string label, float width = 2.4f, float height = 0.8f, float depth = 0.2f)
	{
		GameObject b = Button(name, parent, localPosition, label, width, height, depth);
		b.AddComponent<GUI3DButton>();
		return b;
	}

	// A dialog: an inactive panel with a title ("<name>Title").
	public static GameObject Dialog(string name, Transform parent, string title, Vector3 localPosition = default)
	{
		GameObject d = Make(name, parent, localPosition);
		if (title != null) Text(Make(name + "Title", d.transform, new Vector3(0f, 2f, -0.1f)), title);
		d.active = false;
		return d;
	}

	// An orthographic camera for the buttons and texts (layer 5), drawn over the scene.
	public static Camera UiCamera()
	{
		GameObject go = Make("UICamera", null, new Vector3(1000f, 0f, 0f), null, UiLayer);
		return Add<Camera>(go, new { orthographic = true, depth = 1f, cullingMask = 1 << UiLayer });
	}

	// The scene's FingerManager (tagged "fingerManager"): touches as cam sees them.
	public static FingerManager AddFingerManager(Camera cam)
	{
		return Add<FingerManager>(Make("FingerManager", null, default, "fingerManager"), new { cam });
	}

	// Adds T and sets its fields (any access level, base classes too) from an anonymous object, as the inspector would:
	// Add<MG_QuitBtn>(go, new { toLevel = "Garage" }). Inside a builder, Awake comes after the builder returns.
	public static T Add<T>(GameObject go, object fields = null) where T : Component
	{
		T c = go.AddComponent<T>();
		Set(c, fields);
		return c;
	}

	public static void Set(object target, object fields)
	{
		if (fields == null) return;
		foreach (PropertyInfo p in fields.GetType().GetProperties())
			if (!SetMember(target, p.Name, p.GetValue(fields))) throw new MissingMemberException(target.GetType().Name, p.Name);
	}

	static bool SetMember(object target, string name, object value)
	{
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, all);
			if (f != null) { f.SetValue(target, Fit(value, f.FieldType)); return true; }
			PropertyInfo q = t.GetProperty(name, all);
			if (q != null && q.CanWrite) { q.SetValue(target, Fit(value, q.PropertyType)); return true; }
		}
		return false;
	}

	// 50 for a float field, 0.5 (double) for a float, and so on.
	static object Fit(object value, Type type)
	{
		return value is IConvertible && !type.IsInstanceOfType(value) && type.IsPrimitive ? Convert.ChangeType(value, type) : value;
	}
}
