/*
 * Marker component that tags a GameObject with the car slot it represents.
 */
using UnityEngine;

public class CarItemPlace : MonoBehaviour
{
	public CarSlotType slotType;
}
