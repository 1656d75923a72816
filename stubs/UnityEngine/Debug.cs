// Stand-in for UnityEngine.Debug: the log goes to standard output; errors are also kept for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>Every error and exception logged since the host last cleared it.</summary>
		public static readonly List<string> errors = new List<string>();
		public static bool isDebugBuild => true;
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { errors.Add(message + ""); Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { LogError(e.ToString()); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float duration) { }
		public static void DrawRay(Vector3 a, Vector3 dir, Color c) { }
		public static void Break() { }
	}
}
