using UnityEngine;

// Normal first: a new CarControl starts in it.
public enum CarDriftState
{
	Normal,
	Drift
}
