using UnityEngine;

// Marks, in a car path prefab, the commercial camera mount for a car on small wheels.
public class CarPath_Cam_SmallWheel : MonoBehaviour
{
}
