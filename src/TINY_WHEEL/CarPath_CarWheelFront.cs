using UnityEngine;

// Marks, in a car path prefab, the ghost front wheel.
public class CarPath_CarWheelFront : MonoBehaviour
{
}
