/*
 * Defines a fixed, unskippable mission worth 25 XP with a propAmount of 10 waves. Progress is read
 * from the lifetime totalWavesScored statistic, and ParseMissionText fills only the target
 * placeholder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WordJson;
using LoadingSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;

public class Mission_FIXED1_JumpWaves : MissionBase
{
	
	private int middleValue;
	
	public Mission_FIXED1_JumpWaves()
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
		noSkipButton = true;
		missionTranslationID = "mission_jump_waves";
		propAmount = 10;
		missionXP = 25;
	}
	
	public override int GetLocalValue(){
		
		return StatisticsManager.statsObject.totalWavesScored;
		
	}

	
	public override void ParseMissionText(){
		
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"target", GetTarget().ToString()}
		});
		
	}
	
	
}
