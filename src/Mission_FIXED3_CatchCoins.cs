/*
 * Fixed, unskippable coin-catching mission built on the regular prop mission. It skips the random
 * prop pick and sets the coin prop ID and name directly. It reuses the parent's propsHit progress
 * and translated text.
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

public class Mission_FIXED3_CatchCoins : Mission_CatchRegularProps{
	
	public Mission_FIXED3_CatchCoins()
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
		propAmountList = new List<int>{5};
		propXPList = new List<int>{25};
		CoinValues();
		propID = (int)PoolHelper.Prop.coin;
		propName = "coins";
		missionTranslationID = "mission_catch_certain_prop";
	
	}
	
	
	/// <summary>
	/// Picks a matched amount and XP from the two parallel lists. Each holds one entry, giving 5
	/// coins for 25 XP.
	/// </summary>
	public void CoinValues(){
		int rnd = UnityEngine.Random.Range(0, propAmountList.Count);
		propAmount = propAmountList[rnd];
		missionXP =	propXPList[rnd];
	}
	
}
