/*
 * Keeps the player's coins, power-ups, drops, tickets and trade-in upgrades in static ObscuredInt
 * fields, loads them from PlayerPrefsX when the component starts, and writes each one back through
 * its own Write method. Purchase methods check affordability, subtract the cost, persist the
 * result and then hand off to other managers for unlocks, analytics or a scene change. Some
 * counters change in memory only, so GameOverSave is what persists coins and tickets collected
 * during play.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

public class CoinBank : MonoBehaviour {

	/// <summary>
	/// Cached on first access by a scene search, so Instance is null while no CoinBank exists in
	/// the scene.
	/// </summary>
	private static CoinBank _instance;
	
	public static CoinBank Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(CoinBank)) as CoinBank;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Static, so every scene reads and writes the same balances; the instance methods only load
	/// and persist them.
	/// </summary>
	public static ObscuredInt COINS;
	public static ObscuredInt POWERUPS;
	public static ObscuredInt COINCHINKODROPS;
	public static ObscuredInt TRADEINPERCENTAGE;
	public static ObscuredInt XPPERCENTAGE;
	public static ObscuredInt TRADEINSUPGRADED;
	public static ObscuredInt COINCHINKOTICKETS;

	/// <summary>
	/// Set as a side effect of IndividualCardCoinPrice and later read by BuyIndividualCard for
	/// analytics, so it holds the modifier from the most recent price calculation.
	/// </summary>
	private int buyModifier;
	
	private string coinPrefs = "bank.coins";
	private string powerUpPrefs = "bank.powerUps";
	private string coinchinkoDropspPrefs = "bank.coinchinkoDrops";
	private string coinchinkoTicketsPrefs = "bank.coinchinkoTickets";
	private string tradeInPercentagePrefs = "bank.tradeInPercentage";
	private string tradeInsUpgradedPrefs = "bank.tradeInsUpgraded";

	private string coinDropKey = "coinBank.coinDropPurchased";

	/// <summary>
	/// Stored values are longs cast to int. The trade-in percentage starts at 5 and the upgrade
	/// count at 1 when nothing is saved, while XPPERCENTAGE is never loaded and starts at 0 each
	/// run.
	/// </summary>
	void Start () {
		XPPERCENTAGE = 0;
		COINS = (int)PlayerPrefsX.GetLong (coinPrefs, 0);
		POWERUPS = (int)PlayerPrefsX.GetLong (powerUpPrefs, 0);
		COINCHINKODROPS = (int)PlayerPrefsX.GetLong (coinchinkoDropspPrefs, 0);
		COINCHINKOTICKETS = (int)PlayerPrefsX.GetLong (coinchinkoTicketsPrefs, 0);
		TRADEINPERCENTAGE = (int)PlayerPrefsX.GetLong (tradeInPercentagePrefs, 5);
		TRADEINSUPGRADED = (int)PlayerPrefsX.GetLong (tradeInsUpgradedPrefs, 1);
	}

	/// <summary>
	/// The price grows with how many of the class the player already has, with a floor of one. A
	/// count of 0 or less is treated as 1 and gives base plus one increment, while a count of 3
	/// gives base plus three increments.
	/// </summary>
	public int IndividualCardCoinPrice(int whichClass){
		buyModifier = CharacterClassData.Instance.ReturnClassCount (whichClass);
		if (buyModifier <= 0) {
			buyModifier = 1;
		}
		return GameSettings.COINSBANK_CARDCOSTBASEPRICE + buyModifier*GameSettings.COINSBANK_CARDCOSTINCREMENT;
	}

	public bool CanAffordIndividualPurchase(int whichClass){
		if(COINS >= IndividualCardCoinPrice(whichClass)){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Expects at least two entries, with the class in the first. The price is computed again for
	/// the subtraction, which also refreshes buyModifier before it goes to analytics.
	/// </summary>
	public void BuyIndividualCard(int[] whichCharacter){
		ObscuredInt[] sendCard;
		if(CanAffordIndividualPurchase(whichCharacter[0])){
			sendCard = new ObscuredInt[2]{whichCharacter[0], whichCharacter[1]};
			COINS-=IndividualCardCoinPrice(whichCharacter[0]);
			StatisticsManager.statsObject.totalCharactersForCoins++;
			AnalyticsManager.Instance.CardForCoinsIndividual(buyModifier);
			WriteCoins();
			CharacterBank.Instance.UnlockCharacter(sendCard, true);
			CharacterBank.ACHIEVEMENTUNLOCK = sendCard;
			ScenesManager.Instance.ToAwardReveal();
		}
	}

	/// <summary>
	/// Rebuilt from scratch on every call, so the result is 0, 5, 10 or 15 depending on which
	/// features are unlocked.
	/// </summary>
	public void CheckXPPercentage(){
		XPPERCENTAGE = 0;
		if(XPLevelManager.Instance.FeatureUnlocked("uniqueCards1")){
			XPPERCENTAGE += 5;
		}
		if(XPLevelManager.Instance.FeatureUnlocked("uniqueCards2")){
			XPPERCENTAGE += 10;
		}
	}

	public bool CanBuyTradeInIncrease(){
		if(COINS > GameSettings.COINSBANK_TRADEINCHANCE_INCREMENT_COST*TRADEINSUPGRADED && TRADEINPERCENTAGE < 100){
			return true;
		}
		return false;
	}

	/// <summary>
	/// The cost uses the upgrade count from before the increment. With the default count of 1, the
	/// first upgrade costs one increment cost and the next costs two. This method does not check
	/// affordability itself.
	/// </summary>
	public void BuyTradeInIncrease(){
		COINS-=GameSettings.COINSBANK_TRADEINCHANCE_INCREMENT_COST*TRADEINSUPGRADED;
		WriteCoins();
		TRADEINSUPGRADED++;
		IncreaseTradeInPercentage(GameSettings.COINSBANK_TRADEINCHANCE_INCREMENT);
	}

	public void WriteTradeInPercentage(){
		PlayerPrefsX.SetLong (tradeInPercentagePrefs, TRADEINPERCENTAGE);
		PlayerPrefsX.SetLong (tradeInsUpgradedPrefs, TRADEINSUPGRADED);
	}

	/// <summary>
	/// Clamps to 100 after adding, then persists both the percentage and the upgrade count.
	/// </summary>
	public void IncreaseTradeInPercentage(ObscuredInt amount){
		TRADEINPERCENTAGE+=amount;
		Debug.Log("CoinBank.TRADEINPERCENTAGE " + TRADEINPERCENTAGE);
		if(TRADEINPERCENTAGE > 100){
			TRADEINPERCENTAGE = 100;
		}
		WriteTradeInPercentage();
	}

	public void WriteCoins(){
		PlayerPrefsX.SetLong (coinPrefs, COINS);
	}

	public void WritePowerUps(){
		PlayerPrefsX.SetLong (powerUpPrefs, POWERUPS);
	}

	public void PaidCoinchinkoDrop(){
		PaidCoinchinkoDrop(true);
	}
	
	public void PaidCoinchinkoDrop(bool changeScene){
		PachinkoController.FORCEMODE = PachinkoController.Pachinko.setComplete;
		PachinkoController.paidDrop = true;
		if(changeScene){
			ScenesManager.Instance.ToPachinko();
		}else{
			GUIPachinko.Instance.BuyDropIn();
		}
	}
	
	public void TicketsCoinchinkoDrop(){
		TicketsCoinchinkoDrop (true);
	}

	/// <summary>
	/// Takes the same path as a paid drop and does not touch the ticket count here.
	/// </summary>
	public void TicketsCoinchinkoDrop(bool changeScene){
		PaidCoinchinkoDrop(changeScene);
	}

	public void GameOverSave(){
		WriteCoins ();
		WriteCoinchinkoTickets ();
	}

	public void TicketCollected(){
		COINCHINKOTICKETS++;
	}

	public void WriteCoinchinkoDrops(){
		PlayerPrefsX.SetLong (coinchinkoDropspPrefs, COINCHINKODROPS);
	}

	/// <summary>
	/// Premium players spend the required ticket count only when they have enough. Other players
	/// spend one stored drop when any remain. Otherwise nothing changes.
	/// </summary>
	public void UseCoinChinkoDrop(){
		if (Persistence.PREMIUM) {
			if (PremiumTicketDropPossible ()) {
				COINCHINKOTICKETS -= GameSettings.COINSBANK_COINCHINKOTICKETSREQUIRED;
				WriteCoinchinkoTickets ();
			}
		} else if (COINCHINKODROPS > 0) {
			COINCHINKODROPS--;
			WriteCoinchinkoDrops ();
		}
	}

	public static bool PremiumTicketDropPossible(){
		if(COINCHINKOTICKETS >= GameSettings.COINSBANK_COINCHINKOTICKETSREQUIRED){
			return true;
		}
		return false;
	}

	public void DailyCoinchinkoReward(){
		COINCHINKODROPS+=3;
		WriteCoinchinkoDrops ();
		CoinchinkoDropPurchaseComplete(true);
	}

	public void DebugCoinchinkoDropPurchaseComplete(){
		COINCHINKODROPS+=GameSettings.COINSBANK_COINCHINKOPACK;
		WriteCoinchinkoDrops ();
		CoinchinkoDropPurchaseComplete(true);
	}

	public void CoinchinkoDropPurchaseComplete(){
		CoinchinkoDropPurchaseComplete(true);
	}

	/// <summary>
	/// Grants the pack only while the stored purchase flag is unset. Because the completion method
	/// sets that flag, a restore can grant the pack at most once.
	/// </summary>
	public void CoinchinkoDropPurchaseRestoreComplete(bool changeScene){
		if(!PlayerPrefsX.GetBool(coinDropKey, false)){
			CoinchinkoDropPurchaseComplete(changeScene);
		}
	}

	public void CoinchinkoDropPurchaseComplete(bool changeScene){
		PlayerPrefsX.SetBool(coinDropKey, true);
		COINCHINKODROPS+=GameSettings.COINSBANK_COINCHINKOPACK;
		WriteCoinchinkoDrops ();
		PaidCoinchinkoDrop(changeScene);
	}

	public void RewardXPUpCoinchinkoDropPack(){
		Debug.Log ("RewardXPUpCoinchinkoDropPack");
		COINCHINKODROPS+=GameSettings.COINSBANK_XPUPCOINCHINKOPACK;
		WriteCoinchinkoDrops ();
		PaidCoinchinkoDrop();
	}

	public void RewardXPUpCoinchinkoDrop(){
		COINCHINKODROPS+=1;
		WriteCoinchinkoDrops ();
		PaidCoinchinkoDrop();
	}

	public void AddPowerups(ObscuredInt pwrUp){
		POWERUPS+=pwrUp;
		WritePowerUps ();
	}
	public void RemovePowerUp(){
		POWERUPS--;
		WritePowerUps ();
	}

	/// <summary>
	/// Changes the balance in memory only and relies on a later WriteCoins call, such as
	/// GameOverSave, to persist it.
	/// </summary>
	public void CoinCollected(int howMuch){
		COINS+=howMuch;
	}

	public void WriteCoinchinkoTickets(){
		PlayerPrefsX.SetLong (coinchinkoTicketsPrefs, COINCHINKOTICKETS);
	}

	public void DebugAddTickets(){
		COINCHINKOTICKETS+=5;
		WriteCoinchinkoTickets ();
	}

	public void DebugClearTickets(){
		COINCHINKOTICKETS = 0;
		WriteCoinchinkoTickets ();
	}

	public void DebugAddCoins(){
		COINS+=200;
		WriteCoins ();
	}

	public void DebugClearCoins(){
		COINS = 0;
		WriteCoins ();
	}

	public bool BuyCardForCoinsPossible(){
		if(COINS >= GameSettings.COINSBANK_CARDCOST){
			return true;
		}
		return false;
	}

	public bool ContinuePossible(){
		if(COINS >= GameSettings.COINSBANK_CONTINUECOST){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gives the shortfall toward a card, or 0 once it is affordable. A cost of 100 with 30 coins
	/// gives 70.
	/// </summary>
	public int remainingCoins{
		get{
			return BuyCardForCoinsPossible () ? 0 : GameSettings.COINSBANK_CARDCOST - COINS;
		}
	}

	public void AddCoins(int howMany){
		StatisticsManager.statsObject.totalCoins += howMany;
		COINS+=howMany;
		WriteCoins ();
	}

	public void BuyCardForCoins(){
		AnalyticsManager.Instance.CardForCoinsSend ();
		COINS-= GameSettings.COINSBANK_CARDCOST;
		StatisticsManager.statsObject.totalCharactersForCoins++;
		WriteCoins ();
	}

	public void BuyContinue(){
		COINS-= GameSettings.COINSBANK_CONTINUECOST;
		WriteCoins ();
	}

	/// <summary>
	/// Clamped so that a ticket balance smaller than the cost ends at zero rather than going
	/// negative.
	/// </summary>
	public void BuyContinueTickets(){
		COINCHINKOTICKETS-= GameSettings.COINSBANK_CONTINUECOSTTICKETS;
		if (COINCHINKOTICKETS < 0) {
			COINCHINKOTICKETS = 0;
		}
		WriteCoinchinkoTickets ();
	}
}
