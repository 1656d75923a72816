using UnityEngine;

/// <summary>
/// The game's leaderboard wrapper. No sign-in service is available here, so the player is never
/// signed in and no score is submitted.
/// </summary>
public static class UM_SocialManager
{
	public static bool IsSignedIn { get { return false; } }

	public static void WriteNewScore(int score) { Submit("highscore", score); }

	public static void WriteScoreGlitchfield(int score) { Submit("glitchfield", score); }

	public static void WriteHoops(int score) { Submit("hoops", score); }

	static void Submit(string leaderboard, int score)
	{
		if (!IsSignedIn)
		{
			Debug.Log("UM_SocialManager: not signed in, " + leaderboard + " score " + score + " not submitted");
		}
	}
}
