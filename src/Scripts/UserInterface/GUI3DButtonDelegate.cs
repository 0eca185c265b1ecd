using UnityEngine;

// What a GUI3DButton.buttonDelegate answers (the others are called by name).
public interface GUI3DButtonDelegate
{
	void gui3DButtonPressEnd(GameObject button);
}
