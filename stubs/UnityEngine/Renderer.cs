// Stand-in for Unity's Renderer, MeshRenderer and TrailRenderer (UnityEngine): plain state, nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material[] shared = new Material[0];

		// As in Unity, reading material(s) gives this renderer its own copy of each shared material, once;
		// a renderer without a material gets a blank one.
		public Material material
		{
			get { if (shared.Length == 0) shared = new[] { new Material() }; return Own(0); }
			set { var a = shared.Length > 0 ? (Material[])shared.Clone() : new Material[1]; a[0] = value; shared = a; }
		}
		public Material[] materials
		{
			get { var a = new Material[shared.Length]; for (int i = 0; i < a.Length; i++) a[i] = Own(i); return a; }
		}

		Material Own(int i)
		{
			Material m = shared[i];
			if ((object)m == null || (object)m.owner == this) return m;
			shared = (Material[])shared.Clone();
			return shared[i] = new Material(m) { owner = this };
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }
}
