// Stand-in for the Unity engine (UnityEngine): the namespaces UnityEngine.Events and UnityEngine.Analytics,
// which the game's scripts name in a using but take nothing from.
namespace UnityEngine.Events
{
	internal static class Placeholder
	{
	}
}

namespace UnityEngine.Analytics
{
	internal static class Placeholder
	{
	}
}
