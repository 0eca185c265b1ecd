// Stand-in for the namespace of HOTween (Holoville.HOTween): the game only imports it. A namespace reaches another
// assembly only through a type, so it holds one internal placeholder that nothing uses.
namespace Holoville.HOTween
{
	internal static class Placeholder { }
}
