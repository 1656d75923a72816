/*
 * Defines a 200 XP mission to hit a number of special props tied to one scenery. The lists hold
 * one entry each: pongballs in Glitchfield, with an amount of 20. RandomProp draws one index into
 * the four parallel lists. GetLocalValue reads propsHit for the chosen ID, and ParseMissionText
 * passes the scenery, target and translated prop name to the text template.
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

public class Mission_CatchSpecialProps : MissionBase
{
	
	private List<int> propIDList = new List<int>{(int)PoolHelper.Prop.pongballs};
	private string scenery;
	private List<string> sceneryList = new List<string>{"Glitchfield"};
	private List<string> propNameList = new List<string>{"pongballs"};
	public List<int> propAmountList = new List<int>{20};
	
	public Mission_CatchSpecialProps()
	{
		
	}
	
	public override void MissionPoolSettings()
	{
		minMissions = 3;
		minMissionsIfLocked = 4;
		saturationFactor = 2;
	}
	
	public override void MissionSettings()
	{
		missionXP = 200;
		missionTranslationID = "mission_catch_special_prop";
		RandomProp();
	}
	
	public void RandomProp(){
		// With one entry, Range(0, 1) always returns 0. Any new entry must be added at the same
		// index in all four lists.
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
		// Relies on RandomProp having run, since scenery stays null until then.
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"scenery", scenery.ToString()},
			{"target", GetTarget().ToString()},
			{"object", TranslationManager.GetUITranslation("prop_"+ propName)}
		});
	}
}
