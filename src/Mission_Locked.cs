/*
 * Occupies a mission slot that is level-locked. Update and StartMission do nothing, and
 * CompletionStatus reports a fixed 2000. SetUpMission builds text naming the unlock position.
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

public class Mission_Locked : MissionBase
{
	
	private int xpReq;
	
	public Mission_Locked()
	{
		
	}
	
	public override void Update()
	{
			
	}
	
	public override int CompletionStatus(){
		return 2000;
	}
		
	public override void StartMission()
	{
		
	}
	
	public override void SetUpMission()
	{
		// Looks up "missions" plus lockedOrder + 1 in the unlock order. For example, lockedOrder 0
		// looks up "missions1". IndexOf yields -1 when the entry is absent.
		xpReq = XPLevelManager.Instance.unlockOrder.IndexOf("missions"+(lockedOrder+1));
		missionTranslationID = "mission_levelLocked";
		ParseMissionText();
		SetLockedMissionText();
	}
	
	public override void ParseMissionText(){
		
		
		missionText = TranslationManager.GetUITranslation(missionTranslationID, new Dictionary<string, string>{
			{"xp", xpReq.ToString()}
		});
	}
}
