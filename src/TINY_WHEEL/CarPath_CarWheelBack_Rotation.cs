using UnityEngine;

// Marks, in a car path prefab, the ghost back wheel whose rotation the other wheels copy.
public class CarPath_CarWheelBack_Rotation : MonoBehaviour
{
}
