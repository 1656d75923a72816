/*
 * Tracks which obstacle waves are unlocked, using a fixed list of wave thresholds whose positions
 * are obstacle indexes. Awake sets the unlock index from the best recorded wave score. During
 * play, CheckForNextUnlock compares waves beaten with each threshold, queues newly reached indexes
 * on the Spawner and refreshes Control's status text. Spawner also reads this list as its unlock
 * order.
 */
using UnityEngine;

using System.Collections.Generic;

public class WaveUnlocks : MonoBehaviour {
	
	static WaveUnlocks _instance;
	
	public static int WAVEUNLOCKINDEX=0;
	
	private int currentWaveUnlock=0;
	private int nextWaveUnlock=0;

	private List<int> nextUnlocks=new List<int>() {0,2,4,8,12,16,22,26,30,32,35,38,40,45,50,52,54,56,58,60,62};
	
	public static WaveUnlocks Instance {

		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(WaveUnlocks)) as WaveUnlocks;
			}
			return(_instance);
		}
	}
	
	void Awake() {
		
		CheckForInitUnlock();

	}
	
	public List<int> GetNextUnlockOrder() {

		return nextUnlocks;
		
	}
	
	public void CheckForInitUnlock() {
		

		int unlockWave;

		for(int i=0;i<nextUnlocks.Count;i++) {

			unlockWave=nextUnlocks[i];

			// Every threshold at or below the best score passes, so the last match wins: a best of
			// 10 ends at index 3 (threshold 8) with next unlock 12.
			if(unlockWave<=StatisticsManager.statsObject.highestWaveScore) {
				
				if(i+1<nextUnlocks.Count) nextWaveUnlock=nextUnlocks[i+1];
				
				currentWaveUnlock=unlockWave;
				
				WAVEUNLOCKINDEX=i;
				
				
			}			
		}
		UnlockMessages();
	}
	
	public void CheckForNextUnlock() {

		int unlockWave;

		for(int i=0;i<nextUnlocks.Count;i++) {
			
			unlockWave=nextUnlocks[i];

			if(unlockWave>currentWaveUnlock && Control.Instance.wavesBeaten>=unlockWave) {

				currentWaveUnlock=unlockWave;

				// Thresholds past the obstacle count raise currentWaveUnlock but queue nothing.
				if(i<Spawner.obstacleCount) {

					if(i+1<nextUnlocks.Count) nextWaveUnlock=nextUnlocks[i+1];

					WAVEUNLOCKINDEX=i;

					Spawner.Instance.AddUnlock(WAVEUNLOCKINDEX);

				}
				
				UnlockMessages();
			}
		}
	}
	void UnlockMessages() {

			// Once the index reaches the last obstacle, all unlocks are reported complete.
			if(WAVEUNLOCKINDEX>=Spawner.obstacleCount-1) {



			Control.Instance.unlockStatusText=TranslationManager.GetUITranslation("game_wave_unlock_complete");
			}
			else {
				


			if(StatisticsManager.statsObject.highestWaveScore>nextUnlocks[nextUnlocks.Count-1] ||
			   currentWaveUnlock==nextUnlocks[nextUnlocks.Count-1]
			   
			   )
				{
				Control.Instance.unlockStatusText=TranslationManager.GetUITranslation("game_wave_unlock_complete");
				
				return;
			}  else {
				
				// Shows the next threshold plus one: at index 3 the next threshold is 12, shown as
				// 13.
				Control.Instance.unlockStatusText=TranslationManager.GetUITranslation("game_wave_unlock_next")+" "+
					(nextUnlocks[WAVEUNLOCKINDEX+1]+1);
				
			}

			}

	}
}
