/*
 * Only holds inspector-assigned references to two text meshes and an icon renderer; it has no
 * behavior of its own.
 */
using UnityEngine;

public class ResultInfoBlock : MonoBehaviour {
	
	public TextMesh tm_description;
	public TextMesh tm_description2;
	public Renderer r_icon;
}
