// Stand-in for Unity's RaycastHit (UnityEngine): what Physics.Raycast found.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}
}
