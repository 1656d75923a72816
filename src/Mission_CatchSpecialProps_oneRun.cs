/*
 * Single-run version of the special prop mission, worth 150 XP. It needs 5 pongballs in
 * Glitchfield and enters the pool only from four unlocked missions. RandomProp picks matching
 * entries from the four parallel one-item lists. Progress comes from the propsHit statistic, and
 * the text names the scenery, target and translated prop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WordJson;
using LoadingSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;

public class Mission_CatchSpecialProps_oneRun : MissionBase
{
	
	private List<int> propIDList = new List<int>{(int)PoolHelper.Prop.pongballs};
	private string scenery;
	private List<string> sceneryList = new List<string>{"Glitchfield"};
	private List<string> propNameList = new List<string>{"pongballs"};
	public List<int> propAmountList = new List<int>{5};
	
	public Mission_CatchSpecialProps_oneRun()
	{
		
	}
	
	public override void MissionPoolSettings()
	{
		minMissions = 4;
		minMissionsIfLocked = 4;
		saturationFactor = 2;
	}
	
	public override void MissionSettings()
	{
		missionXP = 150;
		oneRunMission = true;
		missionTranslationID = "mission_catch_special_prop_oneRun";
		RandomProp();
	}
	
	public void RandomProp(){
		// Range(0, 1) always gives 0 here. Extending the mission means adding an entry at the same
		// index in every list.
		int rnd = UnityEngine.Random.Range(0, propIDList.Count);
		propAmount = propAmountList[rnd];
		scenery = sceneryList[rnd];
		propName = propNameList[rnd];
		propID = propIDList[rnd];
		
	}
	
	public override int GetLocalValue(){
		return StatisticsManager.statsObject.propsHit[propID];
	}
	
	public override void ParseMissionText(){		
		// scenery is only set by RandomProp, so MissionSettings must run before the text is built.
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"scenery", scenery.ToString()},
			{"target", GetTarget().ToString()},
			{"object", TranslationManager.GetUITranslation("prop_"+ propName)}
		});
	}
}
