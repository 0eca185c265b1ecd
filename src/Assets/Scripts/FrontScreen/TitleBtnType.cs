/*
 * Eight button kinds, Play through Back, valued 0 to 7 in order.
 */
using UnityEngine;

public enum TitleBtnType
{
	Play,
	Option,
	GameCenter,
	MoreGame,
	Building,
	Report,
	BuyCP,
	Back
}
