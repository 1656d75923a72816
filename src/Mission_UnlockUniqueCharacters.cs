/*
 * Defines a 250 XP mission to own more unique characters, offered only while fewer than 90 percent
 * of the possible characters are owned. The target is one or two, shrinking as the collection
 * grows. Progress reads totalUniqueCharacters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WordJson;
using LoadingSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;

public class Mission_UnlockUniqueCharacters : MissionBase
{
	
	private int middleValue;
	
	public Mission_UnlockUniqueCharacters()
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
		missionTranslationID = "mission_unlock_unique_characters";
		// Remaps the owned count from 1 to three quarters of the possible total onto 2 down to 1,
		// rounded up. For example, with 20 possible, 8 owned maps to 1.5 and rounds up to 2.
		propAmount = Mathf.CeilToInt(MathHelp.Remap(CharacterClassData.Instance.totalUniqueCharacters, 1, CharacterClassData.Instance.totalPossibleCharacters*0.75f, 2, 1));
		missionXP = 250;
	}
	
	public override int GetLocalValue(){
		
		return CharacterClassData.Instance.totalUniqueCharacters;
		
	}
	
	public override bool Conditions(){
		
		// Example: with 20 possible characters, the mission is offered only while fewer than 18
		// are owned.
		if(CharacterClassData.Instance.totalUniqueCharacters < CharacterClassData.Instance.totalPossibleCharacters*0.9f){
			return true;
		}
		return false;
	}
	
	public override void ParseMissionText(){
		
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"target", GetTarget().ToString()}
		});
		
	}
	
	
}
