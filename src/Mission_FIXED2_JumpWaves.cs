/*
 * Defines a fixed, unskippable 75 XP mission that counts rounds in which at least 10 waves are
 * beaten. Instead of reading a statistic, it keeps its own counter in current. CheckCollected adds
 * at most one per round, guarded by roundComplete, and RoundRefresh clears that guard so the next
 * round can count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WordJson;
using LoadingSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;

public class Mission_FIXED2_JumpWaves : MissionBase
{
	
	private bool roundComplete;
	private int roundWaveTarget;
	private int lastCurrent;

	public Mission_FIXED2_JumpWaves()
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
		missionTranslationID = "mission_jump_waves_x_times";
		propAmount = 10;
		missionXP = 75;
		target = 3;
		roundWaveTarget = 10;
	}
	
	public override void SetUpMission()
	{
		// Both start at zero, so progress counts only rounds finished under this mission.
		current = 0;
		missionStartValue = 0;
	}
		
	public override int GetLocalValue(){
		return current;
	}
	
	public override void CheckCollected()
	{
		if (isComplete)
			return;

		if (!roundComplete)
		{
			// Once this round reaches 10 waves, the flag blocks further increments until
			// RoundRefresh.
			if (Control.Instance.wavesBeaten >= roundWaveTarget)
			{
				current++;
				roundComplete = true;
			}
		}
	
		// Redraws and tests completion only when the count changed or on the first check. For
		// example, with a target of 3, the third qualifying round triggers MissionComplete.
		if (current != lastCurrent || initCheck)
		{
			initCheck = false;
			RenderGauge();
			lastCurrent = current;

			if (current >= GetTarget())
				MissionComplete();
		}
		
	}
	
	public override void RoundRefresh(){
		base.RoundRefresh();
		roundComplete = false;
	}
	
	public override void ParseMissionText(){
		Debug.Log("target " + propName);
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"amount", GetTarget().ToString()},
			{"target", roundWaveTarget.ToString()}
		});
		
	}
	
	
}
