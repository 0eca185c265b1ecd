/*
 * Tutorial buttons; TutorialScene sets one on each TutorialButton's btntype.
 */
using UnityEngine;

public enum ButtonType
{
	exit,
	playGame,
	skip,
	nextPage,
	prePage
}
