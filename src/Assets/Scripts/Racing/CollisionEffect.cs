using UnityEngine;

// Added to a drivable car body (CarControl.registerCrashAudio): the crash effect hook.
public class CollisionEffect : MonoBehaviour
{
}
