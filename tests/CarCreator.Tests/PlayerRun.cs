// Test harness: starts the built player (dotnet Player.dll) in its own working folder, where the save files and the
// PlayerPrefs land, pipes commands in, and returns everything it printed. Run again on the same object to test what a
// second start keeps; `using var run = new PlayerRun();` removes the folder afterwards.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class PlayerRun : IDisposable
{
	/// <summary>
	/// Each instance gets a folder of its own. The assembly runs its tests one at a time because
	/// InProcess changes the whole process's directory and console.
	/// </summary>
	public string Folder { get; } = Path.Combine(Path.GetTempPath(), "carcreator-" + Guid.NewGuid().ToString("N"));

	public PlayerRun() { Directory.CreateDirectory(Folder); }
	public void Dispose() { Directory.Delete(Folder, true); }

	// One start of the player with these commands, one a line; waits for it to exit.
	public string Run(params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet")
		{
			WorkingDirectory = Folder,
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
		};
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		using var p = Process.Start(start);
		// Both streams are read before any input is written, so a full output pipe can't stall the
		// player while the commands go in.
		var output = p.StandardOutput.ReadToEndAsync();
		var errors = p.StandardError.ReadToEndAsync();
		foreach (string c in commands) p.StandardInput.WriteLine(c);
		// Closing input ends the command list, and the player is expected to exit once it has read
		// it.
		p.StandardInput.Close();
		// 300000 ms is 5 minutes. Kill(true) also ends the player's child processes.
		if (!p.WaitForExit(300000)) { p.Kill(true); throw new TimeoutException("the player did not exit"); }
		// Errors are appended after the output, so an exception text shows up in what the tests
		// search.
		return output.Result + errors.Result;
	}

	public string ReadFile(string name) { return File.ReadAllText(Path.Combine(Folder, name)); }
	public bool HasFile(string name) { return File.Exists(Path.Combine(Folder, name)); }

	// A new player's first car, made in the factory and named "Bolt" (slot 0).
	public static readonly string[] MakeCar = { "tap btn_create", "tap backButton", "tap backSaveButton", "wait 1", "type Bolt", "tap enterNameConfirmButton" };

	// What each `show` in output printed, in order.
	public static string[] Shows(string output) { return output.Split("> show").Skip(1).ToArray(); }

	// The text that the last `show` in output printed for the object NAME ("text: NAME | path | text"), or null.
	public static string TextOf(string output, string name)
	{
		// Only the last matching line counts, so a later show wins.
		string line = output.Split('\n').LastOrDefault(l => l.StartsWith("text: " + name + " | "));
		// The text is whatever follows the second " | ": "text: carPoint | UI/x | 400" gives
		// "400".
		return line?.Substring(line.IndexOf(" | ", line.IndexOf(" | ") + 3) + 3).TrimEnd('\r');
	}
}
