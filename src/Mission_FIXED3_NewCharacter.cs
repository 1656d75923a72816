/*
 * Defines a fixed, unskippable 50 XP mission with a propAmount of 1. Progress is tracked by the
 * totalCharactersForCoins statistic, and the text shows only the target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WordJson;
using LoadingSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;

public class Mission_FIXED3_NewCharacter : MissionBase
{
	
	private int middleValue;
	
	public Mission_FIXED3_NewCharacter()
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
		missionTranslationID = "mission_unlock_new_character";
		propAmount = 1;
		missionXP = 50;
	}
	
	public override int GetLocalValue(){
		
		// A running total, so each character added to this statistic moves the mission forward by
		// one.
		return StatisticsManager.statsObject.totalCharactersForCoins;
		
	}

	
	public override void ParseMissionText(){
		
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"target", GetTarget().ToString()}
		});
		
	}
	
	
}
