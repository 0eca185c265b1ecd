using UnityEngine;

// The follow camera of Unity's standard assets, with a roll: it stays `distance` behind and `height` above the
// target, turns after it with some damping, looks at it and leans by zRotation degrees.
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	public float zRotation;

	private void LateUpdate()
	{
		if (!target) {
			return;
		}
		float wantedAngle = target.eulerAngles.y;
		float currentAngle = transform.eulerAngles.y;
		// Wrap the difference into -180..180 so the camera turns the short way: wanted 10, current
		// 350 gives -340, then 20.
		float turn = (wantedAngle - currentAngle) % 360f;
		if (turn > 180f) {
			turn -= 360f;
		} else if (turn < -180f) {
			turn += 360f;
		}
		// Clamped so that a long frame moves the camera at most the whole way, never past the
		// target's heading.
		currentAngle += turn * Mathf.Clamp(rotationDamping * Time.deltaTime, 0f, 1f);
		float currentHeight = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);

		Vector3 pos = target.position - Quaternion.Euler(0f, currentAngle, 0f) * Vector3.forward * distance;
		pos.y = currentHeight;
		transform.position = pos;

		// the target is straight ahead, `distance` away: look down at it
		float pitch = (float)System.Math.Atan2(currentHeight - target.position.y, distance) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.Euler(pitch, currentAngle, zRotation);
	}
}
