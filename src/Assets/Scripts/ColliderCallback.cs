using UnityEngine;
using System.Collections;

// Passes the trigger contacts of its object's collider on to colliderDelegate.onCollisionWithContacts(Hashtable).
public class ColliderCallback : MonoBehaviour
{
	public MonoBehaviour colliderDelegate;

	private void OnTriggerEnter(Collider other)
	{
		if (colliderDelegate) {
			Hashtable contactPair = new Hashtable();
			contactPair["thisCollider"] = collider;
			contactPair["otherCollider"] = other;
			colliderDelegate.SendMessage("onCollisionWithContacts", contactPair, SendMessageOptions.DontRequireReceiver);
		}
	}
}
