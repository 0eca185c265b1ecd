// Stand-in for Unity's Object (UnityEngine), plain and in-process: names, ids, Unity's null semantics, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal string m_name = "";
		internal bool destroyed, pendingDestroy;

		public string name
		{
			get { var c = this as Component; return c != null && (object)c.m_gameObject != null ? c.m_gameObject.m_name : m_name; }
			set { var c = this as Component; if (c != null && (object)c.m_gameObject != null) c.m_gameObject.m_name = value; else m_name = value; }
		}

		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { var o = other as Object; return (other == null || (object)o != null) && this == o; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// A destroyed object compares equal to null and converts to false, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
			return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return (object)exists != null && !exists.destroyed; }

		public static Object Instantiate(Object original) { return Clone(original, false, default, default); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		public static void Destroy(Object obj) { EngineHost.MarkForDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { EngineHost.MarkForDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.m_gameObject;
			if (go) go.transform.root.gameObject.dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			var all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		// Live scene objects on active GameObjects; the array's element type is exactly the type asked for.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in EngineHost.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			var result = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result[i] = found[i];
			return result;
		}

		// Deep copy of a GameObject hierarchy: every component and its fields; references into the copied hierarchy
		// point at the copies, references outside stay. Awake goes to the active clones at once, Start before their first Update.
		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.m_gameObject;
			if ((object)srcGo == null)
			{
				var copy = (Object)original.MemberwiseClone();
				copy.id = ++nextId;
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component src, Component dst)>();
			var root = CloneTree(srcGo, null, map, pairs);
			root.m_name = srcGo.m_name + "(Clone)";
			var rt = root.transform;
			rt.localPosition = placed ? position : srcGo.transform.position;
			rt.localRotation = placed ? rotation : srcGo.transform.rotation;
			foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
			EngineHost.BeginAwakeBatch();
			try { EngineHost.RefreshActive(root, true); }
			finally { EngineHost.EndAwakeBatch(); }
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.m_name);
			go.activeSelf_ = src.activeSelf_;
			go.notifiedActive = false;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			var t = go.transform;
			map[src.transform] = t;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if ((object)parent != null) { t.m_parent = parent; parent.children.Add(t); }
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = go.Attach(c.GetType(), false);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (var child in src.transform.children) CloneTree(child.gameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).m_enabled = b.m_enabled;
			// Every instance field is copied here, private and unserialized ones too, and an
			// object of any other type, a Dictionary say, is shared with the original; Unity
			// copies only serialized fields and leaves the rest as a fresh instance has them.
			for (var type = src.GetType(); type != null && !IsCoreType(type); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static bool IsCoreType(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out var mapped)) return mapped;
			if (v is Object || v is Type) return v;
			if (v is Delegate) return null; // Unity does not serialize events and delegates
			if (v is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			var type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				map[v] = list;
				foreach (var e in (IList)v) list.Add(CopyValue(e, map));
				return list;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !(v is IEnumerable))
			{
				var copy = RuntimeHelpers.GetUninitializedObject(type);
				map[v] = copy;
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, CopyValue(f.GetValue(v), map));
				return copy;
			}
			return v;
		}
	}
}
