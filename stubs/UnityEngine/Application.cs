// Stand-in for Unity's Application (UnityEngine): a desktop player (not the editor, not a phone); files go to the working folder.
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static string dataPath { get { return Directory.GetCurrentDirectory(); } }
		public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }

		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}
}
