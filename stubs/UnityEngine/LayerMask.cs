// Stand-in for Unity's LayerMask (UnityEngine): the project's layer table (Unity's built-in layers plus the names the
// scripts use; "Ground" is 27, the bit CarControl ray-casts for).
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] names = new string[32];

		static LayerMask()
		{
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water";
			names[8] = "body"; names[9] = "CarAsset"; names[27] = "Ground";
		}

		public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(names, layerName); }
	}
}
