/*
 * Defines a 100 XP mission to hit a set number of one randomly chosen regular prop type.
 * RandomProp draws one index into three parallel lists, so the prop ID, its name and its amount
 * are picked together. GetLocalValue reads the propsHit statistic for that ID, and
 * ParseMissionText looks up the prop's translated name under "prop_" plus the name.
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

public class Mission_CatchRegularProps : MissionBase
{
		
	/// <summary>
	/// These three lists are matched by index and must keep the same length and order. For example,
	/// index 2 gives trees with an amount of 30. The amount list is public so subclasses can
	/// replace it.
	/// </summary>
	private List<int> propIDList = new List<int>{(int)PoolHelper.Prop.barricades, (int)PoolHelper.Prop.statues, (int)PoolHelper.Prop.trees, (int)PoolHelper.Prop.donuts, (int)PoolHelper.Prop.presents};
	private List<string> propNameList = new List<string>{"barricades", "statues", "trees", "donuts", "presents"};
	public List<int> propAmountList = new List<int>{20, 15, 30, 10, 15};
	public List<int> propXPList;
	
	public Mission_CatchRegularProps()
	{
		
	}
	
	public override void MissionPoolSettings()
	{
		minMissions = 2;
		minMissionsIfLocked = 4;
		saturationFactor = 3;
	}
	
	public override void MissionSettings()
	{
		missionTranslationID = "mission_catch_certain_prop";
		RandomProp();
		missionXP = 100;	
	}
	
	public void RandomProp(){
		int rnd = UnityEngine.Random.Range(0, propIDList.Count);
		propAmount = propAmountList[rnd];
		propName = propNameList[rnd];
		propID = propIDList[rnd];
	}
	
	public override int GetLocalValue(){
		
		return StatisticsManager.statsObject.propsHit[propID];
		
	}
	
	public override void ParseMissionText(){
		
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"target", GetTarget().ToString()},
			{"object", TranslationManager.GetUITranslation("prop_"+ propName)}
		});
		
	}
}
