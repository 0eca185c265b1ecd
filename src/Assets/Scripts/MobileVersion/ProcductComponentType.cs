using UnityEngine;

// Index into InGameTransaction's price arrays.
public enum ProcductComponentType
{
	/// <summary>
	/// Values must stay 0 to 2, because the price arrays have length 3.
	/// </summary>
	Item = 0,
	ItemColor = 1,
	ItemTexture = 2
}
