// The race tracks that Racing_GameScene instantiates (prefab/Environment/LapEnvironment/RacingTrack_1 … _4): the root's
// TrackProperty (laps), the ground on layer "Ground", checkpoints named "CheckPt" (trigger, RacingCheckPt, ColliderCallback;
// made in checkOrder order, so CheckPt#1 is the start/finish line, order 0, and the respawn pose of the start), boost pads
// named "Boost" and out-of-track volumes (LeaveTrackDetector). Track 4 (free drive) has one checkpoint, ramps, no laps.
using UnityEngine;

public static class TrackPrefabs
{
	public static void Register()
	{
		// track: laps, checkpoints, boost pads
		Track(1, 3, 3, 1);
		Track(2, 3, 4, 2);
		Track(3, 3, 5, 2);
		Track(4, 1, 1, 0);
	}

	static void Track(int number, int laps, int checkPts, int boosts)
	{
		EngineHost.RegisterPrefab("prefab/Environment/LapEnvironment/RacingTrack_" + number, () => {
			GameObject root = SceneKit.Make("RacingTrack_" + number);
			SceneKit.Add<TrackProperty>(root, new { totalLaps = laps });
			SceneKit.Box(SceneKit.Make("Ground", root.transform, new Vector3(0f, -0.5f, 0f), null, LayerMask.NameToLayer("Ground")), new Vector3(400f, 1f, 400f));
			// checkpoints around a loop from the start line (order 0, just ahead of the start point) and back
			for (int i = 0; i < checkPts; i++) {
				float angle = 2f * Mathf.PI * i / checkPts;
				GameObject cp = SceneKit.Make("CheckPt", root.transform, new Vector3(100f * Mathf.Sin(angle), 3f, 100f - 100f * Mathf.Cos(angle) + 5f));
				cp.transform.rotation = Quaternion.Euler(0f, 360f * i / checkPts, 0f);
				SceneKit.Box(cp, new Vector3(20f, 6f, 2f), true);
				SceneKit.Add<RacingCheckPt>(cp, new { checkOrder = i });
				cp.AddComponent<ColliderCallback>();
			}
			for (int i = 0; i < boosts; i++) {
				GameObject boost = SceneKit.Make("Boost", root.transform, new Vector3(0f, 0.1f, 30f + 40f * i));
				SceneKit.Box(boost, new Vector3(4f, 0.2f, 4f), true);
				boost.AddComponent<MeshRenderer>();
				SceneKit.Add<RacingItemBoost>(boost, new { speed = 2100f });   // as the turbo: the first body's maxWheelTorque × 7
				boost.AddComponent<ColliderCallback>();
			}
			if (number == 4) {
				for (int i = 0; i < 2; i++) {
					GameObject ramp = SceneKit.Make("Ramp", root.transform, new Vector3(-20f + 40f * i, 1.5f, 60f), null, LayerMask.NameToLayer("Ground"));
					ramp.transform.rotation = Quaternion.Euler(-15f, 0f, 0f);
					SceneKit.Box(ramp, new Vector3(8f, 1f, 20f));
				}
			}
			foreach (float x in new[] { -230f, 230f }) {
				GameObject off = SceneKit.Make("LeaveTrack", root.transform, new Vector3(x, 0f, 100f));
				SceneKit.Box(off, new Vector3(40f, 40f, 500f), true);
				off.AddComponent<LeaveTrackDetector>();
			}
			return root;
		});
	}
}
