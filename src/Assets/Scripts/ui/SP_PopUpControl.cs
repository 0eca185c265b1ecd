/*
 * Shows one rating icon at a time: excellent, good, OK, poor or finished. Each call makes only
 * that icon active, scales it from zero up to its recorded size while shaking it, then shrinks it
 * back to zero after the shake time. Start records every icon's size before any animation touches
 * it. Every call shares the same two tween hashes.
 */
using UnityEngine;
using System.Collections;

public class SP_PopUpControl : MonoBehaviour {
	
		public GameObject excellentIcon;
		public GameObject goodIcon;
		public GameObject oKIcon;
		public GameObject poorIcon;
		public GameObject finishedIcon;
		/// <summary>
		/// This is the icon chosen by the latest call. A newer call can replace it while an earlier
		/// shake is still waiting.
		/// </summary>
		private GameObject  usingIcon;
		public float shakeAmount;
		public float shakeTime;
		public float scaleTime;
		
		/// <summary>
		/// These are the sizes captured in Start. The icons end each pop at zero scale, so their
		/// shown size must be saved before the first pop.
		/// </summary>
		private Vector3 excellentScale;
		private Vector3 goodScale;
		private Vector3 oKScale;
		private Vector3 poorScale;
		private Vector3 finishedScale;
		private Vector3 usingIconPos;
	
		Hashtable _shakeHash = new Hashtable();
		Hashtable _scaleHash = new Hashtable();
	
		public void Start () {	
			showOnlyIcon(0);
			excellentScale = excellentIcon.transform.localScale;
			goodScale = goodIcon.transform.localScale;
			oKScale = oKIcon.transform.localScale;
			poorScale = poorIcon.transform.localScale;
			finishedScale = finishedIcon.transform.localScale;
		}
	
		public void getExcellent() {
				showOnlyIcon(1);
				usingIcon = excellentIcon;
				StartCoroutine(shakeIcon(shakeAmount,excellentScale, shakeTime, scaleTime));
		}
	
	public void getGood() {
			showOnlyIcon(2);
			usingIcon = goodIcon;
			StartCoroutine(shakeIcon(shakeAmount,goodScale, shakeTime, scaleTime));
	}
	
	public void getOK() {
			showOnlyIcon(3);
			usingIcon = oKIcon;
			StartCoroutine(shakeIcon(shakeAmount,oKScale, shakeTime, scaleTime));
	}
	
	public void getPoor() {
			showOnlyIcon(4);
			usingIcon = poorIcon;
			StartCoroutine(shakeIcon(shakeAmount,poorScale, shakeTime, scaleTime));
	}
	
	public void enablefinishedGame() {
			showOnlyIcon(5);
			usingIcon = finishedIcon;
			// The finished icon pops without shaking and holds for 3 seconds before shrinking.
			StartCoroutine(shakeIcon(0,finishedScale, 3, scaleTime));
	}
	
	public void disablefinishedGame() {
			showOnlyIcon(0);
	}
	
		public IEnumerator shakeIcon(float amount, Vector3 sAmount, float shTime, float scTime) {

				// This keeps the icon this call popped, so the shrink after the wait targets it
				// even if usingIcon has changed since.
				GameObject icon = usingIcon;

				// Very important to reset the scale before doing any shake, otherwise the
				// icon scale will keep growing during shake
				usingIcon.transform.localScale = Vector3.zero;
				
				// Prepare shake amount
				_shakeHash["x"] = _shakeHash["z"] = _shakeHash["y"] = amount;
				_shakeHash["time"] = shTime;
				
				// Prepare show-up scale amount
				_scaleHash["x"] = sAmount.x;
				_scaleHash["y"] = sAmount.y;
				_scaleHash["z"] = sAmount.z;
				_scaleHash["time"] = scTime;
				
				// Icon shake right after the scale-up
				iTween.ScaleTo(usingIcon, _scaleHash);
				iTween.ShakePosition(usingIcon, _shakeHash);
				
				// After the whole shake animation, shrink it back to 0
				yield return new WaitForSeconds(shTime);
				_scaleHash["x"] = _scaleHash["z"] = _scaleHash["y"] = 0;
				_scaleHash["time"] = scTime;
				
				// Need to stop previous iTween animation if any, so that this shrink animation
				// can take effect
				iTween.Stop(icon);
				iTween.ScaleTo(icon, _scaleHash);
		}
	
		/// <summary>
		/// Index 0 hides all five icons, and 1 to 5 show exactly one. Any other value changes
		/// nothing.
		/// </summary>
		private void showOnlyIcon (int iconIndex) {
				switch(iconIndex){
				case 0:
					excellentIcon.active = false;
					goodIcon.active = false;
					oKIcon.active = false;
					poorIcon.active = false;
					finishedIcon.active = false;
					break;
				case 1:
					excellentIcon.active = true;
					goodIcon.active = false;
					oKIcon.active = false;
					poorIcon.active = false;
					finishedIcon.active = false;
					break;
				case 2:
					excellentIcon.active = false;
					goodIcon.active = true;
					oKIcon.active = false;
					poorIcon.active = false;
					finishedIcon.active = false;
					break;
				case 3:
					excellentIcon.active = false;
					goodIcon.active = false;
					oKIcon.active = true;
					poorIcon.active = false;
					finishedIcon.active = false;
					break;
				case 4:
					excellentIcon.active = false;
					goodIcon.active = false;
					oKIcon.active = false;
					poorIcon.active = true;
					finishedIcon.active = false;
					break;
				case 5:
					excellentIcon.active = false;
					goodIcon.active = false;
					oKIcon.active = false;
					poorIcon.active = false;
					finishedIcon.active = true;
					break;
				}
			
		}
}
