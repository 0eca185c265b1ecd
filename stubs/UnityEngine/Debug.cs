// Stand-in for Unity's Debug (UnityEngine): every line goes to EngineHost.LogSink (standard output when none is set).
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		static void Write(string line)
		{
			if (EngineHost.LogSink != null) EngineHost.LogSink(line);
			else Console.WriteLine(line);
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }

		// "Exception: Type: message at <first stack frame>", as one line.
		public static void LogException(Exception exception)
		{
			var trace = exception.StackTrace ?? "";
			int nl = trace.IndexOf('\n');
			var frame = (nl < 0 ? trace : trace.Substring(0, nl)).Trim();
			Write("Exception: " + exception.GetType().Name + ": " + exception.Message + (frame.Length > 0 ? " " + frame : ""));
		}
	}
}
