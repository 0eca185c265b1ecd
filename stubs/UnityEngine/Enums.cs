// Stand-in for Unity's Space and RuntimePlatform enums (UnityEngine), with Unity 4's values.
namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public enum RuntimePlatform
	{
		WindowsPlayer = 2, IPhonePlayer = 8, Android = 11
	}
}
