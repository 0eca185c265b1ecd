// Stand-in for Unity's Ray (UnityEngine). A ray made by Camera.ScreenPointToRay at the pointer's position also carries
// the object the pointer is on (`pick`), which Physics hits first.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Origin, m_Direction;
		internal GameObject pick;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
			pick = null;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }
		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
	}
}
