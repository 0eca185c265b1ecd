// Stand-in for Unity's Collider and BoxCollider (UnityEngine): plain state; a box answers rays geometrically
// (ray against the oriented box) and gives its world bounds. Nothing is simulated.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// Distance along the ray to the first point where it enters this collider.
		internal virtual bool Intersect(Ray ray, out float distance) { distance = 0f; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 c = transform.TransformPoint(center), e = Vector3.zero;
				for (int i = 0; i < 8; i++)
				{
					Vector3 d = transform.TransformPoint(center + new Vector3(size.x * ((i & 1) - 0.5f), size.y * (((i >> 1) & 1) - 0.5f), size.z * (((i >> 2) & 1) - 0.5f))) - c;
					e = new Vector3(System.MathF.Max(e.x, System.MathF.Abs(d.x)), System.MathF.Max(e.y, System.MathF.Abs(d.y)), System.MathF.Max(e.z, System.MathF.Abs(d.z)));
				}
				return new Bounds(c, e * 2f);
			}
		}

		// Slab test in the box's own space (the mapping is affine, so distances along the ray carry over).
		internal override bool Intersect(Ray ray, out float distance)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, hh = { size.x * 0.5f, size.y * 0.5f, size.z * 0.5f };
			float tMin = 0f, tMax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (System.MathF.Abs(dd[i]) < 1e-9f)
				{
					if (System.MathF.Abs(oo[i]) > hh[i]) { distance = 0f; return false; }
					continue;
				}
				float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
				tMin = System.MathF.Max(tMin, System.MathF.Min(t1, t2));
				tMax = System.MathF.Min(tMax, System.MathF.Max(t1, t2));
			}
			distance = tMin;
			return tMin <= tMax;
		}
	}
}
