/*
 * Single-run variant of the regular prop mission, worth 200 XP. It reuses the parent's prop lists
 * with smaller amounts; for example, trees need 10 instead of 30.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WordJson;
using LoadingSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;

public class Mission_CatchRegularProps_oneRun : Mission_CatchRegularProps{
	
	public Mission_CatchRegularProps_oneRun()
	{
		
	}
	
	public override void MissionPoolSettings()
	{
		minMissions = 2;
		minMissionsIfLocked = 4;
		saturationFactor = 2;
	}
		
	public override void MissionSettings()
	{
		missionTranslationID = "mission_catch_certain_prop_oneRun";
		missionXP = 200;	
		// Must be replaced before RandomProp runs, because RandomProp reads propAmountList when it
		// picks.
		propAmountList = new List<int>{6,3,10,3,3};
		RandomProp();
		oneRunMission = true;
	}
	
	
	
}
