using UnityEngine;

/// <summary>
/// The power-up in force for the next run. One is chosen on the start screen from the power-up
/// panel, which spends one owned power-up (CoinBank.POWERUPS); it lasts until the game scene is
/// readied again.
/// </summary>
public class PowerupManager : MonoBehaviour {

	public enum PowerUpType {
		nopowerupInUse, chickenCharacters, wonkyWaves, superBoost, noSlowDownWaves
	};

	public static PowerUpType CURRENTPOWERUP = PowerUpType.nopowerupInUse;

	/// <summary>Keeps the power-up button on the start screen while one is in use.</summary>
	public bool debug = false;

	private static PowerupManager _instance;
	public static PowerupManager Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(PowerupManager)) as PowerupManager;
			}
			return _instance;
		}
	}

	public void GameReady() {
		CURRENTPOWERUP = PowerUpType.nopowerupInUse;
	}

	/// <summary>
	/// The panel's buttons pass the PowerUpType number. Nothing happens without an owned power-up,
	/// outside the start screen, or while one is already in force.
	/// </summary>
	public void ChoosePowerUp(int type) {
		if(type <= 0 || CoinBank.POWERUPS <= 0 || CURRENTPOWERUP != PowerUpType.nopowerupInUse || Control.Instance.mode != Control.State.startscreen) return;
		CURRENTPOWERUP = (PowerUpType)type;
		CoinBank.Instance.RemovePowerUp();
		StatisticsManager.statsObject.powerUpsUsed++;
	}
}
