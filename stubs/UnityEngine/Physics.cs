// Stand-in for Unity's Physics (UnityEngine): ray casts only, nothing is simulated. A ray made at the pointer's position
// (Camera.ScreenPointToRay) hits what lies in front of the pointer's object along the ray, nearest first, then that
// object's colliders, then its children's. Other rays test the enabled box colliders of active objects geometrically,
// nearest first.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			List<RaycastHit> hits = Cast(new Ray(origin, direction), distance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return Cast(ray, float.PositiveInfinity, DefaultRaycastLayers).ToArray(); }

		// No simulation, so there are no collisions to ignore.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }

		static bool Usable(Collider c, int layerMask)
		{
			return c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0;
		}

		static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			if (ray.pick != null)
			{
				// Distances kept increasing so that a sort by distance keeps the pointer's object first.
				float last = 0f;
				foreach (Collider c in ray.pick.GetComponentsInChildren<Collider>())
				{
					if (!Usable(c, layerMask)) continue;
					float d;
					if (!c.Intersect(ray, out d)) d = System.MathF.Max(0f, Vector3.Dot(c.bounds.center - ray.origin, ray.direction));
					last = hits.Count == 0 ? d : System.MathF.Max(d, last + 0.001f);
					hits.Add(Hit(ray, c, last));
				}
				// then only what lies in front of it along the ray, which is hit before it
				if (hits.Count > 0) maxDistance = hits[0].distance - 0.001f;
			}
			List<Collider> picked = hits.ConvertAll(h => h.collider);
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
			{
				float d;
				if (Usable(c, layerMask) && !picked.Contains(c) && c.Intersect(ray, out d) && d <= maxDistance) hits.Add(Hit(ray, c, d));
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		static RaycastHit Hit(Ray ray, Collider c, float d)
		{
			return new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
		}
	}
}
