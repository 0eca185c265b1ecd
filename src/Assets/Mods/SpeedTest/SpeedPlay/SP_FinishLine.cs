/*
 * Tells SpeedTest the finish line was reached when a collider on the "body" layer enters this
 * trigger.
 */
using UnityEngine;

public class SP_FinishLine : MonoBehaviour {
	
	public SpeedTest st;
	
	private void OnTriggerEnter(Collider c){
		if(c.gameObject.layer == LayerMask.NameToLayer("body")){
			st.onVechicleEntersFinishLine();
		}
	}
	
}
