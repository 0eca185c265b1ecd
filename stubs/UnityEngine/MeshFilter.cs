// Stand-in for Unity's MeshFilter (UnityEngine): a marker component (no meshes here).
namespace UnityEngine
{
	public class MeshFilter : Component { }
}
