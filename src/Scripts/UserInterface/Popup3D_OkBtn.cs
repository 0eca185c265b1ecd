using UnityEngine;

// The OK button of a popup: tells its listeners and closes the popup it belongs to.
public class Popup3D_OkBtn : MonoBehaviour
{
	public delegate void Popup3D_OkBtn_ClickedHandler();
	public static event Popup3D_OkBtn_ClickedHandler Popup3D_OkBtn_Clicked;

	void FingerEnd(FingerTouch fingerTouch)
	{
		if (Popup3D_OkBtn_Clicked != null) {
			Popup3D_OkBtn_Clicked();
		}

		Transform t = transform;
		while (t.GetComponent<Popup3D>() == null) {
			t = t.parent;
		}
		t.GetComponent<Popup3D>().close();
	}
}
