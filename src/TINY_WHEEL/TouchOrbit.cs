using UnityEngine;

// Unity's MouseOrbit for fingers: a one-finger drag turns the camera around target, `distance` away;
// reset() puts back the angles it started with.
public class TouchOrbit : MonoBehaviour
{
	public Transform target;
	public float distance = 8f;
	public float xSpeed = 0.3f;
	public float ySpeed = 0.2f;
	public float yMinLimit = -10f;
	public float yMaxLimit = 80f;

	private float _x;
	private float _y;
	private float _startX;
	private float _startY;

	private void Start()
	{
		Vector3 angles = transform.eulerAngles;
		_startX = _x = angles.y;
		_startY = _y = angles.x > 180f ? angles.x - 360f : angles.x;
	}

	private void LateUpdate()
	{
		if (!target) {
			return;
		}
		if (Input.touchCount == 1) {
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Moved) {
				_x += touch.deltaPosition.x * xSpeed;
				_y = Mathf.Clamp(_y - touch.deltaPosition.y * ySpeed, yMinLimit, yMaxLimit);
			}
		}
		Quaternion rotation = Quaternion.Euler(_y, _x, 0f);
		transform.rotation = rotation;
		transform.position = target.position + rotation * new Vector3(0f, 0f, -distance);
	}

	public void reset()
	{
		_x = _startX;
		_y = _startY;
	}
}
