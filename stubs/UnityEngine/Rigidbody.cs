// Stand-in for Unity's Rigidbody and RigidbodyConstraints (UnityEngine): plain state; nothing is simulated, forces change nothing.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool isKinematic { get; set; }
		public Vector3 centerOfMass { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		public void AddForce(float x, float y, float z) { }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { }
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		FreezeRotationY = 32
	}
}
