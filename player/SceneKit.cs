// Small helpers for the scene and prefab builders: objects, box colliders, texts, and components with inspector values.
using System;
using System.Reflection;
using UnityEngine;

public static class SceneKit
{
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

	// The object at path "a/b/c" below root (null: among the scene's root objects), made where missing.
	public static GameObject FindOrMake(string path, Transform root = null)
	{
		Transform t = root;
		foreach (string part in path.Split('/'))
		{
			Transform next = t != null ? t.Find(part) : null;
			if (t == null)
				foreach (GameObject g in EngineHost.SceneObjects)
					if (g.transform.parent == null && g.name == part) { next = g.transform; break; }
			t = next != null ? next : Make(part, t).transform;
		}
		return t.gameObject;
	}
}
