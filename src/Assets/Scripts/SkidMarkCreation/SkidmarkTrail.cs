/*
 * Fades and removes a skid mark: when end is run as a coroutine, it waits life seconds, and then
 * Update lowers the alpha by fadeSpeed per second.
 */
using UnityEngine;
using System.Collections;

public class SkidmarkTrail : MonoBehaviour
{
	
	private bool _toEnd = false;
	public float life = 1.0f;
	public float fadeSpeed = 10.0f;
	
	public IEnumerator end ()
	{
		yield return new WaitForSeconds (life);
		_toEnd = true;
	}
	
	void Update ()
	{
		if (_toEnd) {
						renderer.material.color = new Color (
			renderer.material.color.r,
			renderer.material.color.g,
			renderer.material.color.b,
			renderer.material.color.a - Time.deltaTime * fadeSpeed);
		}
		// Once the alpha reaches zero, destroys the per-object material copy together with the
		// object.
		if (renderer.material.color.a <= 0) {
			Destroy (renderer.material);
			Destroy (gameObject);
		}
		
	}
}
