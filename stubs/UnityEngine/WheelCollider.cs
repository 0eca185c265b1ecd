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
		public JointSpring suspensionSpring = new JointSpring { spring = 5500f };
		public WheelFrictionCurve forwardFriction = WheelFrictionCurve.Default;
		public WheelFrictionCurve sidewaysFriction = WheelFrictionCurve.Default;

		/// <summary>
		/// Always 0 in this stub, whereas Unity reports the wheel's rotation speed.
		/// </summary>
		public float rpm { get { return 0f; } }
		public bool isGrounded { get { return EngineHost.Grounded; } }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			if (!EngineHost.Grounded) return false;
			// One radius below the center here; Unity gives the real contact point.
			hit.point = transform.position + Vector3.down * radius;
			return true;
		}

		public override Bounds bounds { get { return new Bounds(transform.position, Vector3.one * (2f * radius)); } }
	}

	public struct WheelHit
	{
		public Vector3 point { get; set; }
	}

	public struct WheelFrictionCurve
	{
		public float extremumValue { get; set; }
		public float asymptoteValue { get; set; }

		internal static WheelFrictionCurve Default
		{
			get { return new WheelFrictionCurve { extremumValue = 20000f, asymptoteValue = 10000f }; }
		}
	}

	public struct JointSpring
	{
		public float spring;
	}
}
