// Stand-in for Unity's GameObject (UnityEngine), plain and in-process: components, activation, tags, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool isAsset;            // made while a prefab builder runs: not in the scene, gets no messages
		internal bool activeSelf_ = true, notifiedActive, dontDestroy;
		readonly Transform m_transform;

		/// <summary>
		/// Any string is taken as a tag in this stub; Unity throws when the tag is not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			m_name = name;
			isAsset = EngineHost.buildingPrefab > 0;
			m_transform = (Transform)Attach(typeof(Transform), false);
			if (!isAsset) { EngineHost.objects.Add(this); notifiedActive = true; }
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { var p = m_transform.m_parent; return activeSelf_ && ((object)p == null || p.gameObject.activeInHierarchy); }
		}
		// Unity 3's `active`: the object's own flag.
		public bool active
		{
			get { return activeSelf_; }
			set
			{
				if (activeSelf_ == value) return;
				activeSelf_ = value;
				EngineHost.RefreshActive(this, false);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			var all = new List<GameObject>();
			Collect(all);
			foreach (var g in all) g.activeSelf_ = state;
			foreach (var g in all) EngineHost.RefreshActive(g, false);
		}

		internal void Collect(List<GameObject> into)
		{
			into.Add(this);
			foreach (var c in m_transform.children) c.gameObject.Collect(into);
		}

		internal Component Attach(Type type, bool activate)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb && !isAsset)
			{
				EngineHost.behaviours.Add(mb);
				if (activate && notifiedActive) EngineHost.Activate(mb);
			}
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)Attach(typeof(T), true); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (var c in components)
				for (var t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		// Depth first, the object itself first, active objects only.
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			var c = GetComponent(type);
			if ((object)c != null) return c;
			foreach (var child in m_transform.children)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if ((object)c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			var all = new List<GameObject>();
			Collect(all);
			foreach (var g in all)
				if (g.activeInHierarchy)
					foreach (var c in g.components) if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, true, options); }

		// Every MonoBehaviour on the object that has the method gets it; inactive objects and assets get nothing.
		void SendMessage(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (!destroyed && !isAsset && activeInHierarchy)
				foreach (var c in components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed)
						received |= EngineHost.Send(mb, methodName, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Name or path ("a/b"); active objects only.
		public static GameObject Find(string name)
		{
			var parts = name.Split('/');
			foreach (var go in EngineHost.objects)
			{
				if (go.destroyed || go.m_name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				var t = go.m_transform;
				int i = parts.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.m_parent;
					if ((object)t == null || t.gameObject.m_name != parts[i]) break;
				}
				if (i < 0) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null here, and an empty array from
		/// FindGameObjectsWithTag, unlike Unity, which throws for such a tag.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			var all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (var go in EngineHost.objects)
				if (!go.destroyed && go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}
}
