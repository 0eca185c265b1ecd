using UnityEngine;

// Body..Pipe are the eight parts of a car (CarObject arrays, XML/type0..7); Background is XML/type8.
public enum CarPartType
{
	Body = 0,
	Wheel = 1,
	FItem = 2,
	BItem = 3,
	TItem = 4,
	SItem = 5,
	Asset = 6,
	Pipe = 7,
	Pipe_Item_ = Pipe,
	Background = 8
}
