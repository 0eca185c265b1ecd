// Stand-in for Unity's Texture and Texture2D (UnityEngine): blank images (the art is missing).
namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}
}
