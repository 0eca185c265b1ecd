using UnityEngine;

// Marks, in a car path prefab, the ghost front wheel whose rotation the car's steering wheels copy.
public class CarPath_CarWheelFront_Rotation : MonoBehaviour
{
}
