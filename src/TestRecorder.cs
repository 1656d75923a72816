/// <summary>
/// Run recording and replay switches (debug, off in the game) and the run loaded for a replay.
/// </summary>
public static class TestRecorder {

	public static bool isRecordedRun = false;
	public static bool isReplayRun = false;
	public static RunData loadedRun;

	/// <summary>A recorded run: when each wave spawned and which wave it was.</summary>
	public class RunData {
		public float[] waveSpawnTimes;
		public string[] waveNames;
	}
}
