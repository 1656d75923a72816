/*
 * Runs the game from standard input: it sets the save folder, registers the scene builders, loads
 * the boot scene, then turns each command line into EngineHost input and frame calls. Each command
 * runs its own frames, so the game advances only as commands ask. A bad command prints "? " and
 * its message, and the loop goes on. When no command was given at all, it runs 300 frames and
 * prints the state; every path ends in EngineHost.Quit.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The host: what Unity does for this game. It registers the scene builders, loads "Progress" and runs
	/// frames, reading typed commands from standard input, one a line (see Help).
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Printed for any first word that no case in Run matches.
		/// </summary>
		const string Help = @"commands:
  frames N                 run N frames of 1/60 s
  key NAME                 press a key (KeyCode name) for one frame, then run it
  hold NAME N              hold a key down for N frames (a held jump goes higher)
  button NAME              press a named input button for one frame, then run it
  tap X Y                  touch the screen at X,Y for one frame
  touch X Y                put a finger on the screen at X,Y (again: move it), and run a frame
  lift                     lift the finger, and run a frame
  click X Y                mouse click at X,Y
  press COMPONENT METHOD [ARG]
                           call a public method of the scene's component, as a UI button's onClick does
  screen W H               turn the screen to W x H pixels (portrait when W < H)
  state                    print the state of the game
  quit                     save and end";

		public static int Main(string[] args)
		{
			// Set before any scene loads, so anything that reads it during the boot scene sees
			// GAME_DATA or .gamedata under the current directory.
			Application.persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), ".gamedata");
			// Must come before LoadScene, which looks up the builder registered under "Progress".
			GameScenes.Register();
			EngineHost.LoadScene("Progress");
			bool any = false;
			string line;
			// The loop ends at end of input, when the engine requests a quit, or on "quit".
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				// Blank lines and lines starting with # are skipped and do not count as input.
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				// Even a lone "quit" sets this, so it ends at once without the 300 default frames.
				any = true;
				if (line.Trim() == "quit") break;
				// Empty entries are dropped, so "tap  10 20" gives tap, 10, 20; a missing or bad
				// argument throws, and a failure inside a pressed method is shown by its inner
				// message.
				try { Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
				catch (Exception e) { Console.WriteLine("? " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
			}
			// No commands means 300 frames of 1/60 s, five seconds of game time, then one state
			// print.
			if (!any)
			{
				EngineHost.Frames(300);
				PrintState();
			}
			EngineHost.Quit();
			return 0;
		}

		public static void Run(string[] cmd)
		{
			switch (cmd[0])
			{
				case "frames": EngineHost.Frames(int.Parse(cmd[1])); break;
				// Case is ignored, so "space" gives KeyCode.Space.
				case "key": EngineHost.PressKey(Enum.Parse<KeyCode>(cmd[1], true)); EngineHost.Frames(1); break;
				// The key is let go after N frames, but no frame runs after the release; the next
				// command's frames see it.
				case "hold": EngineHost.SetKey(Enum.Parse<KeyCode>(cmd[1], true), true); EngineHost.Frames(int.Parse(cmd[2])); EngineHost.SetKey(Enum.Parse<KeyCode>(cmd[1], true), false); break;
				case "button": EngineHost.PressButton(cmd[1]); EngineHost.Frames(1); break;
				case "tap": EngineHost.Tap(new Vector2(float.Parse(cmd[1]), float.Parse(cmd[2]))); EngineHost.Frames(2); break;
				case "touch": EngineHost.SetTouch(new Vector2(float.Parse(cmd[1]), float.Parse(cmd[2]))); EngineHost.Frames(1); break;
				case "lift": EngineHost.ClearTouches(); EngineHost.Frames(1); break;
				// Button down at the point for one frame, then up at the same point for one more.
				case "click":
					EngineHost.SetMouse(new Vector2(float.Parse(cmd[1]), float.Parse(cmd[2])), true);
					EngineHost.Frames(1);
					EngineHost.SetMouse(new Vector2(float.Parse(cmd[1]), float.Parse(cmd[2])), false);
					EngineHost.Frames(1);
					break;
				// A fourth word becomes the argument; any words after it are ignored.
				case "press": Press(cmd[1], cmd[2], cmd.Length > 3 ? cmd[3] : null); break;
				case "screen": EngineHost.SetScreen(int.Parse(cmd[1]), int.Parse(cmd[2])); EngineHost.Frames(2); break;
				case "state": PrintState(); break;
				default: Console.WriteLine(Help); break;
			}
		}

		/// <summary>Calls a public method on the scene's (active) component of that class, as a button's onClick does.</summary>
		public static object Press(string component, string method, string arg = null)
		{
			// No button reaches what only a paid purchase (its success and restore callbacks) or a debug switch reaches, nor a property setter.
			if (Regex.IsMatch(method, "^(Debug|set_)|Purchase(Restore)?Complete$|^(PurchaseSucceeded|UnlockCardSet|DoublePurchase|IAPEvent)$")) { Console.WriteLine("refused: no button calls " + component + "." + method); return null; }
			// GetType needs the namespace-qualified name, so a bare name finds only classes
			// declared outside a namespace.
			Type type = typeof(Persistence).Assembly.GetType(component) ?? throw new ArgumentException("no class " + component);
			UnityEngine.Object target = UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + component + " in the scene");
			// The overload is chosen by parameter count alone, and the first match among public
			// methods wins.
			MethodInfo m = type.GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1))
				?? throw new ArgumentException("no public " + component + "." + method);
			Type p = arg == null ? null : m.GetParameters()[0].ParameterType;
			// Enums are parsed ignoring case, other types go through Convert.ChangeType: "press
			// GUIGamePause PauseGame false" passes the bool false.
			object[] args = arg == null ? null : new[] { p.IsEnum ? Enum.Parse(p, arg, true) : Convert.ChangeType(arg, p) };
			object result = m.Invoke(target, args);
			// One frame runs after the call so its effects show up in the next state.
			EngineHost.Frames(1);
			return result;
		}

		public static void PrintState()
		{
			Console.WriteLine("scene: " + EngineHost.ActiveScene);
			foreach (string s in GameScenes.State()) Console.WriteLine(s);
		}
	}
}
