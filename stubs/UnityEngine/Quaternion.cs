// Stand-in for Unity's Quaternion (UnityEngine): real rotation maths in Unity's conventions (Euler turns about z, then x, then y).
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Euler angles become quaternions and eulerAngles reads them back from a normalised copy, a
	/// zero quaternion giving (0, 0, 0); == treats rotations as equal when their dot product
	/// exceeds 0.999999, so nearly equal ones match, while Equals and GetHashCode need exactly
	/// equal components.
	/// </summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// q = qy * qx * qz, as Unity composes Euler angles.
		public static Quaternion Euler(float x, float y, float z)
		{
			double k = Math.PI / 360.0;
			double cx = Math.Cos(x * k), sx = Math.Sin(x * k), cy = Math.Cos(y * k), sy = Math.Sin(y * k), cz = Math.Cos(z * k), sz = Math.Sin(z * k);
			return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		// The decomposition that Euler undoes, each angle in [0, 360).
		public Vector3 eulerAngles
		{
			get
			{
				double n = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
				if (n == 0) return Vector3.zero;
				double qx = x / n, qy = y / n, qz = z / n, qw = w / n;
				double sinX = Math.Max(-1.0, Math.Min(1.0, 2 * (qw * qx - qy * qz)));
				double ax, ay, az;
				if (Math.Abs(sinX) < 0.9999999)
				{
					ax = Math.Asin(sinX);
					ay = Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy));
					az = Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz));
				}
				else
				{
					// Gimbal lock (x = ±90°): z is folded into y.
					ax = Math.PI / 2 * Math.Sign(sinX);
					double m01 = 2 * (qx * qy - qw * qz);
					ay = Math.Atan2(sinX > 0 ? m01 : -m01, 1 - 2 * (qy * qy + qz * qz));
					az = 0;
				}
				return new Vector3(Deg(ax), Deg(ay), Deg(az));
			}
		}

		static float Deg(double radians)
		{
			float a = (float)(radians * 180.0 / Math.PI);
			if (a < 0f) a += 360f;
			return a >= 360f || a == 0f ? 0f : a;
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v + 2w(q×v) + 2q×(q×v)
			Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static bool operator ==(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

		public override bool Equals(object other) { return other is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w); }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2 ^ w.GetHashCode() >> 1; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
