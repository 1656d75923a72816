using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WordJson;
using LoadingSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;

/// <summary>
/// Fixed mission with a target of 1 and 50 XP: jump a wave in a run of two or more players.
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
		oneRunMission = true;
	}
	
	public override int GetLocalValue(){
		
		// Waves of the current run, counted only while more than one player jumps.
		return Control.PLAYERS > 1 ? Control.Instance.wavesBeaten : 0;
		
	}

	
	public override void ParseMissionText(){
		
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"target", GetTarget().ToString()}
		});
		
	}
	
	
}
