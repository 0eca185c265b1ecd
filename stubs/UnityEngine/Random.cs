// Stand-in for Unity's Random (UnityEngine): backed by System.Random with a fixed seed, so that runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random(1);

		// max is exclusive; with max < min the result lies in (max, min], as in Unity.
		public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min > max ? min - rng.Next(0, min - max) : min; }
		public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
	}
}
