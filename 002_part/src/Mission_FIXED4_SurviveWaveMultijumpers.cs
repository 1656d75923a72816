using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WordJson;
using LoadingSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;

/// <summary>
/// Fixed mission with a target of 1 and 50 XP.
/// </summary>
public class Mission_FIXED4_SurviveWaveMultijumpers : MissionBase
{
	
	private int middleValue;
	
	public Mission_FIXED4_SurviveWaveMultijumpers()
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
		// Fixed slot with no skip button.
		noSkipButton = true;
		missionTranslationID = "mission_jump_waves_with_x_jumpers";
		propAmount = 1;
		missionXP = 50;
	}
	
	public override int GetLocalValue(){
		
		// Reads the same totalCharactersForCoins counter as Mission_FIXED3_NewCharacter.
		return StatisticsManager.statsObject.totalCharactersForCoins;
		
	}

	
	public override void ParseMissionText(){
		
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"target", GetTarget().ToString()}
		});
		
	}
	
	
}
