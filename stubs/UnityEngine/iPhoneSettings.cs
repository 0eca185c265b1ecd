// Stand-in for Unity 3's iPhoneSettings (UnityEngine): a fixed device id and the screen-dimming flag.
namespace UnityEngine
{
	public static class iPhoneSettings
	{
		public static string uniqueIdentifier { get { return "0000000000000000000000000000000000000000"; } }
		public static bool screenCanDarken { get; set; } = true;
	}
}
