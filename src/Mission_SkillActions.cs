/*
 * Defines a 150 XP mission to use one character class's skill a number of times, tracked by that
 * class's classActions statistic. Conditions collects skill-mission enabled classes with a nonzero
 * class count and decides whether the mission may be offered. MissionSettings calls it first so
 * RandomProp finds availableSkills filled. RandomProp may widen the pool, picks a class, and
 * scales the base amount of 30 by that class's count.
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

public class Mission_SkillActions : MissionBase
{
	
	public List<int> availableSkills;
	private float amountSkillAdder;
	
	public Mission_SkillActions()
	{
		
		
	}
	
	public override void MissionPoolSettings()
	{
		minMissions = 1;
		minMissionsIfLocked = 2;
		saturationFactor = 2;
	}
		
	public override void MissionSettings()
	{
		propAmount = 30;
		missionXP = 150;
		missionTranslationID = "mission_use_skill";
		Conditions(); // added to check for skillMission potential
		RandomProp();
	}
	
	public override bool Conditions(){
		
		availableSkills = new List<int>();
		
		for(int i=0; i<CharacterClassData.characterClasses.Count; i++){
			if(CharacterClassData.Instance.ReturnClassCount(CharacterClassData.characterClasses[i].classId) > 0 && CharacterClassData.characterClasses[i].skillMissionEnabled){
				availableSkills.Add(CharacterClassData.characterClasses[i].classId);
			}
		}
		
		// Offered once minMissions are unlocked and a qualifying class exists. Past the higher
		// minMissionsIfLocked, it is offered even with none.
		if(MissionManager.Instance.maxUnlockedMissions >= minMissions && availableSkills.Count > 0){
			return true;
		} 
		if(MissionManager.Instance.maxUnlockedMissions >= minMissionsIfLocked){
			return true;
		}
		return false;

	}
	
	private void PickRandoSkill(){
		
		availableSkills = new List<int>();
		
		for(int i=0; i<CharacterClassData.characterClasses.Count; i++){
			
			if(CharacterClassData.characterClasses[i].skillMissionEnabled){
				availableSkills.Add(CharacterClassData.characterClasses[i].classId);	
			}
			
		}
		
	}
	
	public void RandomProp(){
		
		
		// From minMissionsIfLocked on, the pool widens to every enabled class. This happens with a
		// 1 in 3 chance, since Range(0, 3) returns 0 to 2, or always when no owned class
		// qualified.
		if(MissionManager.Instance.maxUnlockedMissions >= minMissionsIfLocked){		
			if(availableSkills.Count > 0){
				if(UnityEngine.Random.Range(0, 3) == 0){
					PickRandoSkill();
				} 
			} else {
				PickRandoSkill();
			}
		}
		
		// With an empty pool, propAmount stays 30 and propID and propName are not set here.
		if(availableSkills.Count == 0){
			return;
		}
		
		propID = availableSkills[UnityEngine.Random.Range(0, availableSkills.Count)];
		
		amountSkillAdder = CharacterClassData.Instance.ReturnClassCount(propID);
		
		//creates a 1 to 2 multiplier against a total of 1 to 4 unlocks
		if(amountSkillAdder == 0){
			amountSkillAdder = 1;
		}
		
		// Example: a count of 4 maps to 2, so the target becomes ceil(30 * 2) = 60. A count of 0
		// is treated as 1, which keeps the target at 30.
		amountSkillAdder = MathHelp.Remap(amountSkillAdder, 1, 4, 1, 2);
	
		propAmount = Mathf.CeilToInt(propAmount*amountSkillAdder);
		
		propName = CharacterClassData.characterClasses[propID].className;
		
	}
	
	public override int GetLocalValue(){
		
		// Indexed by the class ID picked in RandomProp.
		return StatisticsManager.statsObject.classActions[propID];
		
	}
	
	public override void ParseMissionText(){
		
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"target", GetTarget().ToString()},
			{"class", propName}
		});
		
	}
}
