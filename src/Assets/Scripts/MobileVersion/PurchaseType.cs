/*
 * Kinds of purchase, CarItem through Building.
 */
using UnityEngine;

public enum PurchaseType
{
	CarItem,
	/// <summary>
	/// An alias equal to CarItem (0), so Oil takes 1, not 2.
	/// </summary>
	PartsItem = CarItem,
	Oil,
	RepairDamage,
	Marketing,
	MarketingSpeedUp,
	Building
}
