using UnityEngine;

/// <summary>
/// Holds the tutorials (TutorialBaseClass components on this object and its children), starts
/// the jumping onboarding on a first start and passes game ready, wave start and game over on.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public enum Tutorial { Jumping, MultipleCharacters, ToAdvancedJumping, Skill }

	// the run right after the onboarding
	public static bool onBoardingRun = false;
	// the onboarding is playing; other popups wait
	public static bool onBoardingBlock = false;
	// the onboarding could not run on a first start
	public static bool onboardingSkipped = false;

	// start-screen comments stay quiet while a tutorial talks
	private bool commentsLock = false;
	private bool startOnboarding = false;

	private static TutorialManager _instance;
	public static TutorialManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
			}
			return _instance;
		}
	}

	public void SetCommentsLock(bool lockComments)
	{
		commentsLock = lockComments;
	}

	public bool GetCommentsLock()
	{
		return commentsLock;
	}

	public bool TutorialIsDone(Tutorial tutorial)
	{
		return PlayerPrefs.GetInt("tutorial.done." + tutorial, 0) == 1;
	}

	/// <summary>
	/// On a first start (onboarding not done, no game started) the onboarding blocks other popups
	/// and locks the comments at once, and the jumping tutorial is asked to begin on the next frame,
	/// after the scene is ready.
	/// </summary>
	public void GameReady()
	{
		commentsLock = onBoardingBlock = startOnboarding = !TutorialIsDone(Tutorial.Jumping) && StatisticsManager.statsObject.totalGamesStarted == 0;
		foreach (TutorialBaseClass t in GetComponentsInChildren<TutorialBaseClass>()) {
			t.GameReady();
		}
	}

	/// <summary>
	/// The jumping tutorial locks the comments when it really starts (it needs a touch device and
	/// two characters); otherwise the onboarding counts as skipped.
	/// </summary>
	void Update()
	{
		if (!startOnboarding)
			return;
		startOnboarding = false;
		commentsLock = false;
		gameObject.BroadcastMessage("InitJumpingTutorial", SendMessageOptions.DontRequireReceiver);
		onBoardingBlock = commentsLock;
		onboardingSkipped = !commentsLock;
	}

	public void StartWave()
	{
		foreach (TutorialBaseClass t in GetComponentsInChildren<TutorialBaseClass>()) {
			t.StartWave();
		}
	}

	public void GameOver()
	{
		foreach (TutorialBaseClass t in GetComponentsInChildren<TutorialBaseClass>()) {
			t.GameOver();
		}
	}

	/// <summary>
	/// The end of the onboarding makes the next run the onboarding run.
	/// </summary>
	public void TutorialFinished(Tutorial tutorial)
	{
		PlayerPrefs.SetInt("tutorial.done." + tutorial, 1);
		PlayerPrefs.Save();
		if (tutorial == Tutorial.Jumping) {
			commentsLock = false;
			if (onBoardingBlock) {
				onBoardingBlock = false;
				onBoardingRun = true;
			}
		}
	}
}
