using UnityEngine;

// One finger of Input.touches, as the view controllers see it.
public class UITouch
{
	public int fingerId;
	public Vector2 position;
	public Vector2 deltaPosition;

	public UITouch(Touch touch)
	{
		fingerId = touch.fingerId;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
	}
}
