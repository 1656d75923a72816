using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts from a fresh engine with its own save folder, as a new start of the program.</summary>
	public abstract class Host : IDisposable
	{
		protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

		protected Host()
		{
			EngineHost.Reset();
			Application.persistentDataPath = saveFolder;
			// The same draws on every run, so that a test's random offers and missions repeat.
			UnityEngine.Random.InitState(1);
			Start.GameScenes.Register();
		}

		protected static void Run(string line) { Start.Program.Run(line.Split(' ')); }

		/// <summary>A start of the program: "Progress", then the game scene up to its start screen.</summary>
		protected static Control Boot()
		{
			EngineHost.LoadScene("Progress");
			Run("frames 300");
			return Control.Instance;
		}

		/// <summary>Quits and starts the program again with the same saved data.</summary>
		protected Control Restart()
		{
			EngineHost.Quit();
			EngineHost.Reset();
			Application.persistentDataPath = saveFolder;
			return Boot();
		}

		public void Dispose()
		{
			// A premium test's own setting ends with it.
			Persistence.PREMIUM = false;
			EngineHost.Reset();
			if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
		}
	}
}
