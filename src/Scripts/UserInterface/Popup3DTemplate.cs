using UnityEngine;

// The layout of a popup template prefab (on its root, beside Popup3D): its type, the box that
// Popup3DManager.Popup3DTemplateContentLocalPos places, and the texts that the popup's contents fill in order.
public class Popup3DTemplate : MonoBehaviour
{
	public Popup3DTemplateType type;
	public Transform content;
	public TextMesh[] contents;
}
