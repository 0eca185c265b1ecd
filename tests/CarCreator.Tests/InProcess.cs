using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The start in this process, in a folder of its own (with the saves of a PlayerRun folder, if given), printing into a
// buffer. Before and after, the game's statics are put back as a new process has them: no handler of an earlier
// session stays on its events, and its flags, states, numbers and texts get their first values again.
public sealed class InProcess : IDisposable
{
	static (System.Reflection.FieldInfo field, object value)[] fresh;

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Snapshot()
	{
		// This runs when the module loads, before any test boots the game, so the values read are
		// the first values. Only value types, strings and delegates are kept, and delegates are
		// kept as null so that old handlers are dropped. Other reference fields and readonly or
		// const fields are never reset.
		fresh = typeof(MainClass).Assembly.GetTypes().Append(typeof(ComponentController)).Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly && (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Delegate).IsAssignableFrom(f.FieldType)))
			.Select(f => (f, typeof(Delegate).IsAssignableFrom(f.FieldType) ? null : f.GetValue(null))).ToArray();
	}

	/// <summary>
	/// Each instance gets its own folder, and the starting directory is kept so Dispose can return
	/// to it.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "carcreator-" + Guid.NewGuid().ToString("N")), home = Directory.GetCurrentDirectory();
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	public InProcess(string saves = null)
	{
		Directory.CreateDirectory(folder);
		foreach (string f in saves != null ? Directory.GetFiles(saves) : new string[0]) File.Copy(f, Path.Combine(folder, Path.GetFileName(f)));
		// The current directory and Console.Out belong to the whole process, which is why the
		// tests run one at a time (see PlayerRun).
		Directory.SetCurrentDirectory(folder);
		Console.SetOut(output);
		// The reset comes before Boot, so an earlier session in this process leaves nothing
		// behind.
		Restart();
		Program.Boot();
	}

	static void Restart()
	{
		EngineHost.Reset();
		foreach (var (field, value) in fresh) field.SetValue(null, value);
	}

	public string Run(params string[] commands)
	{
		// Output is counted from here, so each Run returns only its own commands' text.
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands) Program.Command(c);
		return output.ToString().Substring(from);
	}

	public void Dispose()
	{
		// Statics are reset before the folder goes, so the next session starts clean.
		Restart();
		Console.SetOut(console);
		Directory.SetCurrentDirectory(home);
		Directory.Delete(folder, true);
	}
}
