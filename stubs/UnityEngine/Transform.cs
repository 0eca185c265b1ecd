// Stand-in for Unity's Transform (UnityEngine), plain and in-process: the hierarchy and its position/rotation/scale maths.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; } = new Vector3(0f, 0f, 0f);
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		// Setting the parent keeps the world position, rotation and scale, as Unity does.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (ReferenceEquals(value, m_parent)) return;
				for (var p = value; (object)p != null; p = p.m_parent) if (ReferenceEquals(p, this)) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				m_parent?.children.Remove(this);
				m_parent = value;
				value?.children.Add(this);
				position = pos;
				rotation = rot;
				var ps = (object)value == null ? new Vector3(1f, 1f, 1f) : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				EngineHost.RefreshActive(gameObject, false);
			}
		}

		public Transform root { get { var t = this; while ((object)t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index outside 0 to childCount - 1 throws the list's ArgumentOutOfRangeException in
		/// this stub, while Unity throws a UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// Direct children by name, one path segment at a time; inactive children too.
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.children) if (c.gameObject.m_name == part) { next = c; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 position
		{
			get { return (object)m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 lossyScale
		{
			get { var s = localScale; if ((object)m_parent == null) return s; var p = m_parent.lossyScale; return new Vector3(s.x * p.x, s.y * p.y, s.z * p.z); }
		}
		public Vector3 eulerAngles { get { return Normalize(rotation.eulerAngles); } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return Normalize(localRotation.eulerAngles); } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }

		public Vector3 TransformPoint(Vector3 position)
		{
			var s = localScale;
			var p = localPosition + localRotation * new Vector3(position.x * s.x, position.y * s.y, position.z * s.z);
			return (object)m_parent == null ? p : m_parent.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			var p = (object)m_parent == null ? position : m_parent.InverseTransformPoint(position);
			var s = localScale;
			var q = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(q.x, s.x), Div(q.y, s.y), Div(q.z, s.z));
		}
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.Self ? rotation * translation : translation);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			var q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		static Vector3 Normalize(Vector3 e) { return new Vector3(Angle(e.x), Angle(e.y), Angle(e.z)); }
		static float Angle(float a)
		{
			a %= 360f;
			if (a < 0f) a += 360f;
			return a >= 360f ? 0f : a;
		}
	}
}
