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
			Start.GameScenes.Register();
		}

		public void Dispose()
		{
			EngineHost.Reset();
			if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
		}
	}
}
