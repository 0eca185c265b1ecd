using UnityEngine;

// Marks, in a car path prefab, the object that carries the car along the path.
public class CarPath_CarBody : MonoBehaviour
{
}
