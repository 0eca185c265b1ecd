/*
 * Turns on each start light in turn, one switchLightInterval apart, and bursts that light's
 * particle emitters. After the last light it calls SpeedTest.startRun, and one second later it
 * slides itself up 10 units over 2 seconds. lightEmitter_containers must have at least as many
 * entries as lights.
 */
using UnityEngine;
using System.Collections;

public class SP_Light : MonoBehaviour {
	
	public SpeedTest speedTest;
	public GameObject[] lights;
	public Transform[] lightEmitter_containers;
	public float switchLightInterval = 0.8f;
		
	private IEnumerator Start () {
		for(var i=0; i<lights.Length; i++){
			var pes = lightEmitter_containers[i].GetComponentsInChildren<ParticleEmitter>();
			yield return new WaitForSeconds(switchLightInterval);
			lights[i].SetActiveRecursively(true);
			foreach(var pe in pes){
				pe.Emit();
			}
		}
		speedTest.startRun();
		yield return new WaitForSeconds(1);
		iTween.MoveAdd(gameObject, iTween.Hash("y",10,"time",2));
	}
}
