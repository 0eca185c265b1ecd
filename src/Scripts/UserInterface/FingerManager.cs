/*
 * Keeps, for each finger id, the objects its ray hit when the finger touched down. Only those
 * objects get later messages for that finger, even after it slides off them, until the finger
 * lifts and the list is dropped. Hits are sorted nearest first, so checkFirstHitOnly limits a
 * finger to its nearest collider. With no cam set, Camera.main is looked up every frame.
 */
using UnityEngine;
using System.Collections.Generic;

// Casts every finger through cam and tells the objects under it (by message):
// FingerBegin, FingerMove, FingerStationary, then FingerEnd if the finger is lifted on them, else FingerCancel.
public class FingerManager : MonoBehaviour
{
	public Camera cam;
	public bool checkFirstHitOnly = false;

	private class Receiver
	{
		public GameObject target;
		public float distance;
	}

	/// <summary>
	/// Maps a finger id to its receivers, nearest first. An entry lives from Began until Ended or
	/// Canceled.
	/// </summary>
	private Dictionary<int, List<Receiver>> _receivers = new Dictionary<int, List<Receiver>>();

	public static FingerManager CreateInstance(Camera cam)
	{
		GameObject go = new GameObject("FingerManager");
		go.tag = "fingerManager";
		FingerManager fm = go.AddComponent<FingerManager>();
		fm.cam = cam;
		return fm;
	}

	// Update runs whatever Time.timeScale is, so paused menus still answer.
	void Update()
	{
		Camera c = cam != null ? cam : Camera.main;
		if (c == null) return;

		foreach (Touch touch in Input.touches) {
			Ray ray = c.ScreenPointToRay(touch.position);
			switch (touch.phase) {
			case TouchPhase.Began:
				fingerBegin(touch, ray);
				break;
			case TouchPhase.Moved:
				send(touch, ray, "FingerMove");
				break;
			case TouchPhase.Stationary:
				send(touch, ray, "FingerStationary");
				break;
			case TouchPhase.Ended:
			// Canceled is handled like Ended: a receiver still under the finger gets FingerEnd
			// even when the touch was cancelled.
			case TouchPhase.Canceled:
				fingerEnd(touch, ray);
				break;
			}
		}
	}

	private RaycastHit[] sortedHits(Ray ray)
	{
		RaycastHit[] hits = Physics.RaycastAll(ray);
		// RaycastAll gives hits in no guaranteed order, and sorting by distance puts the nearest
		// first.
		System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
		return hits;
	}

	private FingerTouch fingerTouch(Touch touch, Vector3 hitPt)
	{
		FingerTouch ft = new FingerTouch();
		ft.mousePt = touch.position;
		ft.hitPt = hitPt;
		return ft;
	}

	private void fingerBegin(Touch touch, Ray ray)
	{
		List<Receiver> receivers = new List<Receiver>();
		// A new Began for the same finger id replaces any list left over from before.
		_receivers[touch.fingerId] = receivers;

		foreach (RaycastHit hit in sortedHits(ray)) {
			GameObject target = hit.collider.gameObject;
			// Several colliders on one object would otherwise make that object a receiver more
			// than once.
			if (receivers.Exists(r => r.target == target)) continue;

			Receiver receiver = new Receiver();
			receiver.target = target;
			receiver.distance = hit.distance;
			receivers.Add(receiver);
			target.SendMessage("FingerBegin", fingerTouch(touch, hit.point), SendMessageOptions.DontRequireReceiver);
			if (checkFirstHitOnly) break;
		}
	}

	// hitPt: where the ray meets the receiver now, or the point at its last distance when the finger has left it.
	private void send(Touch touch, Ray ray, string message)
	{
		List<Receiver> receivers;
		if (!_receivers.TryGetValue(touch.fingerId, out receivers)) return;

		RaycastHit[] hits = sortedHits(ray);
		foreach (Receiver receiver in receivers.ToArray()) {
			// A receiver destroyed since Began compares equal to null and is skipped.
			if (receiver.target == null) continue;
			foreach (RaycastHit hit in hits) {
				if (hit.collider.gameObject == receiver.target) {
					receiver.distance = hit.distance;
					break;
				}
			}
			// For example, a receiver last hit 5 units away that the ray no longer meets gets the
			// point 5 units along the current ray.
			Vector3 hitPt = ray.origin + ray.direction * receiver.distance;
			receiver.target.SendMessage(message, fingerTouch(touch, hitPt), SendMessageOptions.DontRequireReceiver);
		}
	}

	private void fingerEnd(Touch touch, Ray ray)
	{
		List<Receiver> receivers;
		if (!_receivers.TryGetValue(touch.fingerId, out receivers)) return;
		// The entry is removed before any messages go out, so a later Ended or Canceled for this
		// id finds nothing.
		_receivers.Remove(touch.fingerId);

		RaycastHit[] hits = sortedHits(ray);
		foreach (Receiver receiver in receivers) {
			if (receiver.target == null) continue;
			bool isUnderFinger = false;
			foreach (RaycastHit hit in hits) {
				if (hit.collider.gameObject == receiver.target) {
					isUnderFinger = true;
					receiver.target.SendMessage("FingerEnd", fingerTouch(touch, hit.point), SendMessageOptions.DontRequireReceiver);
					break;
				}
			}
			if (!isUnderFinger) {
				// FingerCancel carries no FingerTouch.
				receiver.target.SendMessage("FingerCancel", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
