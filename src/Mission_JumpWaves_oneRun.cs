/*
 * Defines a single-run, 200 XP mission to beat more waves in one run than the best wave score so
 * far. The extra waves shrink as the best score grows. CheckCollected compares the current run's
 * wavesBeaten, minus missionStartValue, against the target and completes the mission on reaching
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WordJson;
using LoadingSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;

public class Mission_JumpWaves_oneRun : MissionBase
{
	
	private int middleValue;
	
	public Mission_JumpWaves_oneRun()
	{
		
	}
	
	public override void MissionPoolSettings()
	{
		minMissions = 1;
		minMissionsIfLocked = 4;
		saturationFactor = 3;
	}
	
	public override void MissionSettings()
	{
		missionTranslationID = "mission_jump_waves_oneRun";
		oneRunMission = true;
		// Remaps the best score from the range 1 to 150 onto 5 down to 1, rounded up. For example,
		// a best of 75 maps to about 3.01, giving 4 bonus waves and a target of 79.
		int bonusWaves = Mathf.CeilToInt(MathHelp.Remap(StatisticsManager.statsObject.highestWaveScore, 1, 150, 5, 1));
		propAmount = StatisticsManager.statsObject.highestWaveScore+bonusWaves;
		missionXP = 200;
	}
	
	public override int GetLocalValue(){
		
		return Control.Instance.wavesBeaten;
		
	}

	public override void CheckCollected()
	{
		if (isComplete)
			return;

		// Recomputed on every check, so the gauge follows the run's wave count as it changes.
		tempCurrent = GetLocalValue()-missionStartValue;
		if (tempCurrent != current || initCheck)
		{
			initCheck = false;
			current = tempCurrent;
			RenderGauge();

			if (current >= GetTarget())
				MissionComplete();
		}
		
	}
	
	public override void ParseMissionText(){
		
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"target", GetTarget().ToString()}
		});
		
	}
	
	
}
