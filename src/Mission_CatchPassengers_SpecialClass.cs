/*
 * Defines a mission to hit passengers of one randomly chosen character class. It sets a propAmount
 * of 20 and is worth 200 XP. MissionSettings calls RandomProp, which sets propID and propName.
 * GetLocalValue then reads that class's entry in the peopleHit statistics, and ParseMissionText
 * puts the target and class name into the translated text.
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

public class Mission_CatchPassengers_SpecialClass : MissionBase
{
	public List<int> availableClasses;

	public Mission_CatchPassengers_SpecialClass()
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
		propAmount = 20;
		missionTranslationID = "mission_catch_passengers_specialClass";
		RandomProp();
		
	}
	
	public void RandomProp(){
		availableClasses = new List<int>();
		// Starts at index 1, so class 0 is never offered. Classes flagged notInRandom are skipped
		// too, and the chosen index itself becomes propID.
		for(int i=1; i<CharacterClassData.characterClasses.Count; i++){
			
			if(!CharacterClassData.characterClasses[i].notInRandom){
				availableClasses.Add(i);
			}
			
		}	
		propID = availableClasses[UnityEngine.Random.Range(0, availableClasses.Count)];
		propName = CharacterClassData.characterClasses[propID].className;	
	}
	
	public override int GetLocalValue(){
		
		return StatisticsManager.statsObject.peopleHit[propID];
		
	}
	
	public override void ParseMissionText(){
		
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"target", GetTarget().ToString()},
			{"class", propName}
		});
		
	}
}
