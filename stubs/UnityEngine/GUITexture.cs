// Stand-in for Unity's GUITexture (UnityEngine): plain state, nothing drawn. Its screen rectangle is its position in
// viewport units plus pixelInset (scale ignored). HitTest at the pointer's position is true only for the object the
// pointer is on, where its rectangle holds the point; elsewhere it tests the rectangle.
namespace UnityEngine
{
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			GameObject target = EngineHost.PointerTarget(screenPosition);
			if (target != null) return target == gameObject && GetScreenRect().Contains(screenPosition);
			return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
		}
	}
}
