// Stand-ins for the namespaces of HOTween (Holoville.HOTween) and EasyILoveStore: the game only imports them. A namespace
// reaches another assembly only through a type, so each holds one internal placeholder that nothing uses.
namespace Holoville.HOTween
{
	internal static class Placeholder { }
}

namespace EasyILoveStore
{
	internal static class Placeholder { }
}
