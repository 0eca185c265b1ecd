using UnityEngine;

// Tour first: the scene opened without Tour.LoadTourScene is a tour.
public enum TourMode
{
	Tour,
	Commercial
}
