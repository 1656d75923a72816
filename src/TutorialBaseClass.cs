using UnityEngine;

/// <summary>
/// Base of the tutorials. TutorialManager calls the hooks; tutorialShown is kept per tutorialKey.
/// </summary>
public class TutorialBaseClass : MonoBehaviour
{
	public TutorialManager.Tutorial myType;
	public string tutorialKey;

	public int tutorialShown {
		get { return PlayerPrefs.GetInt("tutorial." + tutorialKey + ".shown", 0); }
		set { PlayerPrefs.SetInt("tutorial." + tutorialKey + ".shown", value); }
	}

	public virtual void GameReady()
	{
	}

	public virtual void StartWave()
	{
	}

	public virtual void GameOver()
	{
	}

	/// <summary>
	/// Marks the tutorial done; remove also takes the tutorial off its object.
	/// </summary>
	public void TutorialDone(bool remove = false)
	{
		TutorialManager.Instance.TutorialFinished(myType);
		if (remove)
			Destroy(this);
	}
}
