/*
 * Turns the collection of a pooled prop into coin and ticket gains, statistics and a notification
 * to Control. The shorter overloads fill in an avatar of {-1, -1} and a collector class of 0, then
 * forward to the full method. Collections are ignored while Control reports the game-over state.
 */
using UnityEngine;

public class CollectionManager : MonoBehaviour {

	private static CollectionManager _instance;

	public static CollectionManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(CollectionManager)) as CollectionManager;
			}
			return _instance;
		}
	}

	void Start () {
	
	}

	public void RegisterCollection(PoolHelper.Prop propType, int playerNumber){
		RegisterCollection(propType, new int[]{-1, -1}, 0, playerNumber);
	}

	public void RegisterCollection(PoolHelper.Prop propType, int collectorClass, int playerNumber){
		RegisterCollection(propType, new int[]{-1, -1}, collectorClass, playerNumber);
	}

	public void RegisterCollection(PoolHelper.Prop propType, int[] avt, int playerNumber){
		RegisterCollection(propType, avt, 0, playerNumber);
	}

	/// <summary>
	/// A playerNumber of -1 skips the PropsHit statistics. For people it records a death instead of
	/// a hit.
	/// </summary>
	public void RegisterCollection(PoolHelper.Prop propType, int[] peopleAvt, int collectorClass, int playerNumber){
		if(Control.Instance.mode != Control.State.gameover){
			switch(propType){
			case PoolHelper.Prop.coin:
				// Coins are worth 2 while any coin-doubler character is owned, and 4 if chicken
				// power is also active. Otherwise each coin is worth 1.
				if(CharacterClassData.Instance.ReturnClassCount(CharacterClassData.Instance.coinDoublerClass) != 0){
					int coinAdded=2;
					if(CHICKENManager.CHICKENPOWER){
						coinAdded*=2;
					}
					CoinBank.Instance.CoinCollected(coinAdded);
					StatisticsManager.CollectCoins(coinAdded, playerNumber);
				}else{
					CoinBank.Instance.CoinCollected(1);
					StatisticsManager.CollectCoins(1, playerNumber);
				}
				Control.Instance.Collected(propType, playerNumber);
				if(playerNumber != -1){
					StatisticsManager.PropsHit(propType);
				}
				break;
			// Each letter is worth one coin. Only CHICKENManager learns the actual letter, while
			// Control and the statistics always receive chicken_c.
			case PoolHelper.Prop.chicken_c:
			case PoolHelper.Prop.chicken_h:
			case PoolHelper.Prop.chicken_i:
			case PoolHelper.Prop.chicken_c2:
			case PoolHelper.Prop.chicken_k:
			case PoolHelper.Prop.chicken_e:
			case PoolHelper.Prop.chicken_n:
				CoinBank.Instance.CoinCollected(1);
				StatisticsManager.CollectCoins(1, playerNumber);
				if(CHICKENManager.Instance != null){
					CHICKENManager.Instance.CollectChickenCharacter(propType);
				}
				Control.Instance.Collected(PoolHelper.Prop.chicken_c, playerNumber);
				if(playerNumber != -1){
					StatisticsManager.PropsHit(PoolHelper.Prop.chicken_c);
				}
				break;
			case PoolHelper.Prop.ticket:
				CoinBank.Instance.TicketCollected();
				StatisticsManager.CollectTicket(1, playerNumber);
				// TicketManager is told only for premium players, but CoinBank counts the ticket
				// either way.
				if(Persistence.PREMIUM){
					TicketManager.Instance.TicketCollected();
				}
				Control.Instance.Collected(propType, playerNumber);
				if(playerNumber != -1){
					StatisticsManager.PropsHit(propType);
				}
				break;
			case PoolHelper.Prop.people:
				if(playerNumber != -1){
					Control.Instance.Collected(propType, playerNumber);
					StatisticsManager.PeopleHit(peopleAvt);
				}else{
					StatisticsManager.PeopleDeath(peopleAvt);
				}
				break;
			default:
				if(playerNumber != -1){
					StatisticsManager.PropsHit(propType);
				}
				break;
			}
		}
	}
}
