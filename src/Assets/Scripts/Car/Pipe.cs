/*
 * Collects every child ParticleEmitter on wake, switches them all off, and lets callers turn their
 * emission on or off together.
 */
using UnityEngine;

public class Pipe : MonoBehaviour {
	ParticleEmitter[] _flameEmitters;
	
	void Awake() {
		_flameEmitters = GetComponentsInChildren<ParticleEmitter>();
		enableEmitters(false);
	}
	
	public void enableEmitters(bool b) {
		foreach(ParticleEmitter particleEmitter in _flameEmitters) {
			particleEmitter.emit = b;
		}
	}
}
