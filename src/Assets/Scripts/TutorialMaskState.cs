/*
 * Fifteen states, None (0) to Finish (14), in declaration order.
 */
using UnityEngine;

public enum TutorialMaskState
{
	None,
	ToFactory,
	BodyGroup,
	Body,
	WheelGroup,
	PipeGroup,
	ColorGroup,
	Color,
	ColorGroup2,
	SaveFactory,
	ExitFactory,
	ToMarketing,
	InMarketing,
	ToLapMode,
	Finish
}
