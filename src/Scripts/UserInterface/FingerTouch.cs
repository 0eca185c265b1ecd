using UnityEngine;

// What FingerManager sends with FingerBegin/FingerMove/FingerStationary/FingerEnd.
public class FingerTouch
{
	public Vector2 mousePt;	// screen point of the finger
	public Vector3 hitPt;	// world point where the finger's ray meets the receiver
}
