using UnityEngine;

/// <summary>
/// Once, in a run with a skill character from wave startWave on: asks for actionsNeeded skill
/// actions with the skill incident panel and closes it when they are done.
/// </summary>
public class OnBoarding_Skill : TutorialBaseClass
{
	public static int actionsNeeded = 3;
	public int startWave = 3;

	private bool running = false;
	private int actionsAtStart;

	void Awake()
	{
		tutorialKey = this.name;
		myType = TutorialManager.Tutorial.Skill;
	}

	public override void StartWave()
	{
		if (running || OptionsManager.skillTutorialPlayed)
			return;
		if (TutorialManager.onBoardingBlock || TutorialManager.onBoardingRun)
			return;
		if (Control.wave < startWave || !SkillCharacterInRun())
			return;

		running = true;
		actionsAtStart = SkillActions();
		IncidentManager.Instance.StartIncident(IncidentManager.Incident.skillTutorial);
	}

	void Update()
	{
		if (!running)
			return;
		if (SkillActions() - actionsAtStart >= actionsNeeded) {
			running = false;
			IncidentManager.Instance.HideIncidentPanel();
			OptionsManager.skillTutorialPlayed = true;
			TutorialDone();
		}
	}

	public override void GameOver()
	{
		if (!running)
			return;
		running = false;
		IncidentManager.Instance.HideIncidentPanel();
	}

	bool SkillCharacterInRun()
	{
		foreach (PlayerIdentifier player in CreatePlayers.Instance.playersList) {
			if (player != null && CharacterClassData.characterClasses[player.avt[0]].type == CharacterClassDataSet.CharacterClassType.skills)
				return true;
		}
		return false;
	}

	int SkillActions()
	{
		int sum = 0;
		foreach (int v in StatisticsManager.statsObject.classActions) sum += v;
		return sum;
	}
}
