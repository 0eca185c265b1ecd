using UnityEngine;

// What a CarItemPlace marker on a body is for: one of the four wheels, or a place for that kind of item.
public enum CarSlotType
{
	FLWheel,
	FRWheel,
	BLWheel,
	BRWheel,
	FItem,
	BItem,
	TItem,
	SItem,
	Asset,
	Pipe
}
