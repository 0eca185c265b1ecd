using UnityEngine;

// Marks the rear of a car body (CarBody.pt_rear): a child of the body part.
public class CarRearPoint : MonoBehaviour
{
}
