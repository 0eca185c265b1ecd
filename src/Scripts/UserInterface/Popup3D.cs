using UnityEngine;

// A popup made from a template by Popup3DManager; its OK button closes it.
public class Popup3D : MonoBehaviour
{
	public delegate void Popup3D_StatelHandler(Popup3D p3d);
	public static event Popup3D_StatelHandler OnDestroy;	// raised when a popup is closed

	public Popup3DTemplate template;

	public void setContents(string[] texts)
	{
		if (texts == null) return;

		for (int i = 0; i < texts.Length && i < template.contents.Length; i++) {
			template.contents[i].text = texts[i];
		}
	}

	public void close()
	{
		Popup3DManager.RemoveInstance(this);
		Destroy(gameObject);
		if (OnDestroy != null) {
			OnDestroy(this);
		}
	}
}
