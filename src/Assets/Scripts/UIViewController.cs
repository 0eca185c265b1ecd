/*
 * Subclasses override the four virtual handlers, which do nothing by default. A new UITouch copy
 * is made for every touch in every frame, and Stationary touches reach no handler.
 */
using UnityEngine;

// Base of the screen controllers: turns Input.touches into OnTouchBegan/Moved/Ended/Canceled while interaction is enabled.
public class UIViewController : MonoBehaviour
{
	private bool _isInteractEnabled = true;

	public void SetInteractEnable(bool enable)
	{
		_isInteractEnabled = enable;
	}

	/// <summary>
	/// A subclass that overrides Update must call base.Update, or none of the handlers run.
	/// </summary>
	public virtual void Update()
	{
		// While disabled, touches are dropped rather than queued, so a subclass can see a Began
		// with no matching Ended or Canceled.
		if (!_isInteractEnabled) return;

		foreach (Touch t in Input.touches) {
			UITouch touch = new UITouch(t);
			switch (t.phase) {
			case TouchPhase.Began:
				OnTouchBegan(touch);
				break;
			case TouchPhase.Moved:
				OnTouchMoved(touch);
				break;
			case TouchPhase.Ended:
				OnTouchEnded(touch);
				break;
			case TouchPhase.Canceled:
				OnTouchCanceled(touch);
				break;
			}
		}
	}

	public virtual void OnTouchBegan(UITouch touch)
	{
	}

	public virtual void OnTouchMoved(UITouch touch)
	{
	}

	public virtual void OnTouchEnded(UITouch touch)
	{
	}

	public virtual void OnTouchCanceled(UITouch touch)
	{
	}
}
