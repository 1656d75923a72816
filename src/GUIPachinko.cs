using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;

/// <summary>
/// The coinchinko screen. Entering it starts a drop of the kind PachinkoController.FORCEMODE says
/// (a paid or ticket drop is spent here); in buy mode it shows the pack offer instead. The board
/// (pachinkoMachine) gets InitPachinko, then its specials; the coin's landing ends the run: the
/// pins' coins, times the cart multiplier if it landed in the cart, are paid into the CoinBank.
/// </summary>
public class GUIPachinko : MonoBehaviour
{
	private static GUIPachinko _instance;
	public static GUIPachinko Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GUIPachinko)) as GUIPachinko;
			}
			return _instance;
		}
	}

	public static int pachinkoCoinsEarned;
	public static string bubbleText = "";
	/// <summary>
	/// The character that drops the coin: the first player's last character.
	/// </summary>
	public static int[] playerAVT = new int[2];

	public GameObject pachinkoMachine;
	public PachinkoController pachinkoController;
	public GameObject resultPanel;
	public GameObject buyPanel;
	public GameObject cartSlowingHint;
	public TextMeshProUGUI multiplierText;
	/// <summary>
	/// Seconds the result shows before the card won on the board is revealed.
	/// </summary>
	public float cardRevealDelay = 2f;

	public bool runOver = true;
	/// <summary>
	/// True when the drop was started on this screen (BuyDropIn), not by entering it.
	/// </summary>
	public bool fastRunCheck;
	public bool cartSlowing;

	private bool cardUnlocked;

	public static void SetPachinkoGravity()
	{
		Physics.gravity = new Vector3(0, -9.81f, 0);
	}

	public void TransitionCallback(string action)
	{
		switch (action)
		{
			case "transitionMidIn":
				EnterPachinko();
				break;
			case "transitionMidOut":
				ForceEndUserFF();
				CancelInvoke();
				pachinkoMachine.BroadcastMessage("StopPachinko", SendMessageOptions.DontRequireReceiver);
				break;
		}
	}

	private void EnterPachinko()
	{
		ScenesManager.activeGUI = gameObject;
		fastRunCheck = false;
		if (PachinkoController.pachinkoMode)
		{
			StartRun();
		}
		else
		{
			runOver = true;
			resultPanel.SetActive(false);
			buyPanel.SetActive(true);
		}
	}

	private void StartRun()
	{
		if (PachinkoController.paidDrop)
		{
			PachinkoController.paidDrop = false;
			CoinBank.Instance.UseCoinChinkoDrop();
		}
		runOver = false;
		cardUnlocked = false;
		pachinkoCoinsEarned = 0;
		bubbleText = "";
		playerAVT = PlayersManager.Instance.GetMyLastCharacter(0);
		Persistence.Instance.SetTimeScales(1f);
		resultPanel.SetActive(false);
		buyPanel.SetActive(false);
		SetCartSlowing(false);

		pachinkoMachine.BroadcastMessage("InitPachinko", SendMessageOptions.DontRequireReceiver);
		pachinkoController.PlaceSpecials();
		MultiplierUpdated();
	}

	/// <summary>
	/// A drop started on this screen, by CoinBank once a paid or ticket drop was granted.
	/// </summary>
	public void BuyDropIn()
	{
		PachinkoController.pachinkoMode = true;
		fastRunCheck = true;
		StartRun();
	}

	/// <summary>
	/// The pack offer's buy button; a paid pack grants its drops and starts one here.
	/// </summary>
	public void BuyPack()
	{
		IAPManager.RequestItemPurchase("coinchinko_pack", PackPurchased);
	}

	private void PackPurchased(bool success)
	{
		if (success)
		{
			CoinBank.Instance.CoinchinkoDropPurchaseComplete(false);
		}
	}

	/// <summary>
	/// Ends a fast-forward of the board: the coin near the bottom, or the screen left, plays at normal speed.
	/// </summary>
	public void ForceEndUserFF()
	{
		if (Time.timeScale > 1f)
		{
			Persistence.Instance.SetTimeScales(1f);
		}
	}

	public void SetCartSlowing(bool mode)
	{
		cartSlowing = mode;
		cartSlowingHint.SetActive(mode);
	}

	public void MultiplierUpdated()
	{
		multiplierText.text = "x" + PachinkoCartMultiplier.multiplier;
	}

	/// <summary>
	/// The card pin was hit: a character the player does not own yet is unlocked and revealed after
	/// the run.
	/// </summary>
	public void PachinkoCardUnlocked()
	{
		int[] avt = CharacterBank.Instance.SelectNoDupeCharacter();
		ObscuredInt[] unlock = new ObscuredInt[] { avt[0], avt[1] };
		CharacterBank.ACHIEVEMENTUNLOCK = unlock;
		CharacterBank.Instance.UnlockCharacter(unlock, true);
		cardUnlocked = true;
	}

	/// <summary>
	/// Called once by the coin: won is true when it landed in the cart.
	/// </summary>
	public void PachinkoDone(bool won)
	{
		if (runOver)
		{
			return;
		}
		runOver = true;
		ForceEndUserFF();

		int coins = PachinkoPin.score;
		if (won)
		{
			coins *= PachinkoCartMultiplier.multiplier;
		}
		pachinkoCoinsEarned = coins;
		CoinBank.Instance.AddCoins(coins);
		if (PachinkoPin.powerUp > 0)
		{
			CoinBank.Instance.AddPowerups(PachinkoPin.powerUp);
		}
		bubbleText = PachinkoBubbleComments.CreateBubbleText(playerAVT);

		pachinkoMachine.BroadcastMessage("PachinkoDone", SendMessageOptions.DontRequireReceiver);
		pachinkoMachine.BroadcastMessage("StopPachinko", SendMessageOptions.DontRequireReceiver);
		resultPanel.SetActive(true);

		if (cardUnlocked)
		{
			Invoke("ShowUnlockedCard", cardRevealDelay);
		}
	}

	private void ShowUnlockedCard()
	{
		ScenesManager.Instance.ToAwardReveal();
	}
}
