/*
 * Defines a 100 XP mission to score a number of waves across runs, sized from the player's recent
 * and best wave results. CheckCollected measures progress as the lifetime totalWavesScored minus
 * missionStartValue. It redraws the gauge when that value changes and completes the mission at the
 * target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WordJson;
using LoadingSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;

public class Mission_JumpWaves : MissionBase
{
	
	private int middleValue;
	
	public Mission_JumpWaves()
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
		missionTranslationID = "mission_jump_waves";
		// Example: lastRunMiddled 12 and highestWaveScore 30 average to 21. That is floored, held
		// to at least 10, and multiplied by 4 to give 84.
		middleValue = Mathf.FloorToInt((StatisticsManager.statsObject.lastRunMiddled+StatisticsManager.statsObject.highestWaveScore)*0.5f);
		if(middleValue < 10){
			middleValue = 10;
		}
		propAmount =  middleValue*4;
		missionXP = 100;
	}
	
	public override int GetLocalValue(){
		
		return StatisticsManager.statsObject.totalWavesScored;
		
	}

	public override void CheckCollected()
	{
		if (isComplete)
			return;

		// Waves scored before missionStartValue was taken are excluded from progress.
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
