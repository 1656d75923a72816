/*
 * Holds a mission slot until the next calendar day, showing a countdown to local midnight.
 * SetUpMission records today's date as a year-month-day integer and starts the timer.
 * CheckCollected refreshes the countdown about once a second, or on every call while paused or
 * when no GUIGame exists. Once the date integer grows, it stops and asks MissionManager to skip
 * the mission in this save slot. Loading and saving do nothing, and CompletionStatus reports a
 * fixed 1000.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WordJson;
using LoadingSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;

public class Mission_Timer : MissionBase
{
	
	private bool timerActive;
	private DateTime now;
	private DateTime tomorrow;
	private int secondsUntilMidnight;
	private int seconds;
	private int minutes;
	private int hours;
	private string waitString;
	private int dateAsInt;
	private int startDateAsInt;
	
	
	private string lastTimer = string.Empty;
	private float refreshTimer;
	
	public Mission_Timer()
	{
		
	}
	
	public override void CheckCollected()
	{
		
		if(timerActive){
			
			refreshTimer = refreshTimer + Time.deltaTime;
			
			// Below 0.95 seconds, the call returns early only when a GUIGame exists and is not
			// paused.
			if(refreshTimer < 0.95f){
				if(GUIGame.Instance != null){
					if(!GUIGame.Instance.inGamePause){
						return;
					}
				}
			} else {
				refreshTimer = 0;
			}
			
			CalcTimeRemainingTillNextDay();
			// The date check runs only when the shown text changes, which with second resolution
			// is roughly every refresh.
			if(waitString != lastTimer){
				lastTimer = waitString;
				panel.timerCounter.text = waitString;
				
				// Year*10000 + Month*100 + Day keeps later dates numerically larger, so the
				// comparison catches rollover across days, months and years.
				dateAsInt = (Epoch.DateTimeNow().Year*10000)+(Epoch.DateTimeNow().Month*100)+Epoch.DateTimeNow().Day;
			
				if(startDateAsInt < dateAsInt){
					timerActive = false;
					MissionManager.Instance.SkipMission(saveSlotID);
				}
				
			}
			
		}
	}
	
	private void CalcTimeRemainingTillNextDay(){
		now = DateTime.Now;
		tomorrow = now.AddDays(1).Date;
		secondsUntilMidnight = (int)(tomorrow - now).TotalSeconds;
		// Example: 3725 seconds left gives 1:2:5. The parts are not zero-padded.
		seconds = Mathf.CeilToInt(secondsUntilMidnight % 60);
		minutes = (secondsUntilMidnight / 60) % 60;
		hours = (secondsUntilMidnight / 60) / 60;
		waitString = hours+":"+minutes+":"+seconds;
	}
	
	public override void LoadMission(){
	}
	
	public override void MissionSave(){
		
	}
	
	public override int CompletionStatus(){
		return 1000;
	}
	
	public override void SetUpMission()
	{
		startDateAsInt = (Epoch.DateTimeNow().Year*10000)+(Epoch.DateTimeNow().Month*100)+Epoch.DateTimeNow().Day;
		timerActive = true;
		missionTranslationID = "mission_timerLocked";
		ParseMissionText();
		SetTimerMissionText();
		
		// Placeholder text until the first refresh of CheckCollected replaces it.
		panel.timerCounter.text = "00:00:00";
		panel.timerPanel.SetActive(true);
		
	}
	
	public override void ParseMissionText(){
		
		
		missionText = TranslationManager.GetUITranslation(missionTranslationID);
	}
}
