/*
 * Names the game's two currencies, valued 0 (Coin) and 1 (CarPoint).
 */
using UnityEngine;

public enum CurrencyType
{
	Coin,
	CarPoint
}
