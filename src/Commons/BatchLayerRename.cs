/*
 * Editor context-menu action that moves every object carrying a MeshFilter, on this object or
 * below it, to the layer named by toLayer.
 */
using UnityEngine;

public class BatchLayerRename : MonoBehaviour
{
	public string toLayer;

	[ContextMenu ("Rename Self and Children with MeshFilter")]
	public void rename ()
	{
		Component[] components = GetComponentsInChildren<MeshFilter>();

		foreach (var c in components) {
			c.gameObject.layer = LayerMask.NameToLayer(toLayer);
		}
	}
}
