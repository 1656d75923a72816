/// <summary>
/// Balance constants: prices and rewards of the bank, win targets of the game modes, spawner and
/// coinchinko values.
/// </summary>
public class GameSettings {

	// Coin prices. An individual card costs base + owned-in-class × increment (CoinBank).
	public const int COINSBANK_CARDCOST = 100;
	public const int COINSBANK_CARDCOSTBASEPRICE = 100;
	public const int COINSBANK_CARDCOSTINCREMENT = 50;
	public const int COINSBANK_CONTINUECOST = 50;
	public const int COINSBANK_MISSIONSKIPCOST = 50;
	// Each trade-in upgrade costs this times the upgrades bought and adds this many percent.
	public const int COINSBANK_TRADEINCHANCE_INCREMENT_COST = 200;
	public const int COINSBANK_TRADEINCHANCE_INCREMENT = 5;

	// Tickets and coinchinko drops.
	public const int COINSBANK_COINCHINKOTICKETSREQUIRED = 10;
	public const int COINSBANK_CONTINUECOSTTICKETS = 5;
	public const int COINSBANK_COINCHINKOPACK = 5;
	public const int COINSBANK_XPUPCOINCHINKOPACK = 3;
	public const int COINSBANK_BANKERTICKETSUNLOCK = 50;
	public const int COINSBANK_THIEF_EXTRACOINS = 20;

	// Win targets; the team targets are per pair of players.
	public const int CONTROL_CUPWINSCORE = 3;
	public const int CONTROL_SINGLEWAVESWIN = 10;
	public const int CONTROL_TEAMWAVESWIN = 5;
	public const int CONTROL_TEAMCOINSWIN = 10;
	public const int CONTROL_TEAMPEOPLEWIN = 5;

	// Slow waves start one wave before SLOWMINWAVE; SLOWPROB is the first roll range for a slow
	// wave, COINPROB the coin rolls skipped before coins are forced.
	public const int SPAWNER_SLOWMINWAVE = 5;
	public const int SPAWNER_SLOWPROB = 10;
	public const int SPAWNER_COINPROB = 3;

	// Coins for a super coin in coinchinko (a regular coin is worth 1).
	public const int PACHINKO_SUPERCOINVALUE = 10;
}
