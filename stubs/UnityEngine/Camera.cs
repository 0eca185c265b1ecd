// Stand-in for Unity's Camera (UnityEngine): plain fields (nothing renders), real projection between screen and world,
// and rays from the pointer's position that carry what the pointer is on (see Physics).
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// Enabled cameras on active objects, the highest depth first.
		public static Camera[] allCameras
		{
			get
			{
				return ((Camera[])FindObjectsOfType(typeof(Camera))).Where(c => c.enabled).OrderByDescending(c => c.depth).ToArray();
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

		// Half extents of the view at distance 1 (perspective) or of the view box (orthographic).
		Vector2 HalfView()
		{
			float h = orthographic ? orthographicSize : System.MathF.Tan(fieldOfView * 0.5f * System.MathF.PI / 180f);
			Rect r = pixelRect;
			return new Vector2(h * r.width / r.height, h);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = transform.InverseTransformDirection(position - transform.position);
			Vector2 h = HalfView();
			float s = orthographic ? 1f : l.z;
			Rect r = pixelRect;
			return new Vector3(r.x + (l.x / (h.x * s) + 1f) * 0.5f * r.width, r.y + (l.y / (h.y * s) + 1f) * 0.5f * r.height, l.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect r = pixelRect;
			Vector2 n = new Vector2((position.x - r.x) / r.width * 2f - 1f, (position.y - r.y) / r.height * 2f - 1f), h = HalfView();
			Ray ray = orthographic
				? new Ray(transform.position + transform.rotation * new Vector3(n.x * h.x, n.y * h.y, 0f), transform.rotation * Vector3.forward)
				: new Ray(transform.position, transform.rotation * new Vector3(n.x * h.x, n.y * h.y, 1f));
			ray.pick = EngineHost.PointerTarget(position);
			return ray;
		}
	}
}
