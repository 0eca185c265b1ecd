// Stand-in for Unity's WheelCollider, WheelHit, WheelFrictionCurve and JointSpring (UnityEngine): plain state, no simulation;
// the wheel is on the ground unless the start's `ground off` says otherwise.
namespace UnityEngine
{
	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float mass = 1f;
		public float motorTorque, brakeTorque, steerAngle;
		public JointSpring suspensionSpring = new JointSpring { spring = 5500f, damper = 1000f };
		public WheelFrictionCurve forwardFriction = WheelFrictionCurve.Default;
		public WheelFrictionCurve sidewaysFriction = WheelFrictionCurve.Default;

		public float rpm { get { return 0f; } }
		public bool isGrounded { get { return EngineHost.Grounded; } }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			if (!EngineHost.Grounded) return false;
			hit.point = transform.position + Vector3.down * radius;
			hit.normal = Vector3.up;
			return true;
		}

		public override Bounds bounds { get { return new Bounds(transform.position, Vector3.one * (2f * radius)); } }
	}

	public struct WheelHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider collider { get; set; }
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip { get; set; }
		public float extremumValue { get; set; }
		public float asymptoteSlip { get; set; }
		public float asymptoteValue { get; set; }
		public float stiffness { get; set; }

		internal static WheelFrictionCurve Default
		{
			get { return new WheelFrictionCurve { extremumSlip = 1f, extremumValue = 20000f, asymptoteSlip = 2f, asymptoteValue = 10000f, stiffness = 1f }; }
		}
	}

	public struct JointSpring
	{
		public float spring;
		public float damper;
		public float targetPosition;
	}
}
