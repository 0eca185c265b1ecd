// Stand-in for Unity's Resources (UnityEngine). Load(path), matched without case:
// a prefab the host registered for that path → its asset GameObject; else <base dir>/Assets/Resources/<path>.xml|.txt → a TextAsset;
// else a path under "prefab…", "XML" or "text" → null (nothing there, as in Unity); else a blank Texture2D (the art is missing).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public sealed class Resources
	{
		public static Object Load(string path)
		{
			var found = LoadData(path);
			if ((object)found != null) return found;
			var first = path.TrimStart('/').Split('/')[0].ToLowerInvariant();
			return first.StartsWith("prefab") || first == "xml" || first == "text" ? null : new Texture2D(1, 1) { name = path.Substring(path.LastIndexOf('/') + 1) };
		}

		static Object LoadData(string path)
		{
			var prefab = EngineHost.LoadPrefab(path);
			if ((object)prefab != null) return prefab;
			var file = FindFile(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources"), path.Replace('\\', '/').Trim('/').Split('/'), 0);
			return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
		}

		// Each path segment matched without case; the last one as <name>.xml or <name>.txt.
		static string FindFile(string dir, string[] parts, int i)
		{
			if (!Directory.Exists(dir)) return null;
			if (i == parts.Length - 1)
				return Directory.GetFiles(dir).FirstOrDefault(f =>
					string.Equals(Path.GetFileNameWithoutExtension(f), parts[i], StringComparison.OrdinalIgnoreCase) &&
					(f.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)));
			foreach (var d in Directory.GetDirectories(dir))
				if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase))
				{
					var f = FindFile(d, parts, i + 1);
					if (f != null) return f;
				}
			return null;
		}
	}
}
