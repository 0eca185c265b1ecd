using UnityEngine;

// Front pair / rear pair: Y = steers, P = driven, M = steers and driven, X = free.
public enum EngineDriveLayout
{
	/// <summary>
	/// Each name gives the front pair's letters first, then the rear pair's.
	/// </summary>
	YYPP,
	MMPP,
	MMXX
}
