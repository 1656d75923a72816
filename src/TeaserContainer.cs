/*
 * Builds and maintains a vertical stack of teasers for a given score and high score. Show clears
 * the container and fills up to maxTeaserCount slots, first with fixed-priority offers and then
 * with choices made from one random draw. InstantiateTeaser places each teaser by its slot index,
 * which sets both its height and its slide-in delay. The live teasers are kept in fields so that
 * ReturnedToTeasers can later destroy a teaser, refresh it, or swap it in place for its cooldown
 * or result variant through ReplaceTeaser. Button callbacks such as the ad, present and adtrial
 * handlers set flags like coinsRunDoubled or videoAdWatched before calling ReturnedToTeasers, and
 * that method reads and resets those flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using DG.Tweening;

public class TeaserContainer : MonoBehaviour
{
	#region fields

	/// <summary>
	/// The stored bool is the inverse of canRate, so true here keeps the rate teaser from being
	/// offered again.
	/// </summary>
	private const string gameRatedPrefsKey = "game.rated";

	private Transform _transform;

	/// <summary>
	/// Caches GetComponent&lt;Transform&gt;() on first read; every transform use in this class,
	/// including child destruction and teaser parenting, goes through this getter.
	/// </summary>
	private Transform transform 
	{
		get
		{
			if(_transform == null) _transform = GetComponent<Transform>();

			return _transform;
		}
	}

	[Header("Prefabs")]
	[SerializeField]
	private Teaser highScoreShareTeasetPrefab;
	[SerializeField]
	private Teaser characterAwardedTeaserPrefab;
	[SerializeField]
	private Teaser presentTeaserPrefab;
	[SerializeField]
	private Teaser presentCooldownTeaserPrefab;
	[SerializeField]
	private Teaser coinBuyTeaserPrefab;
	[SerializeField]
	private Teaser coinBuyTeaserPrefabBig;
	[SerializeField]
	private Teaser coinBuyCooldownTeaserPrefab;
	[SerializeField]
	private Teaser videoAdTeaserPrefab;
	[SerializeField]
	private Teaser playAdTeaserPrefab;
	[SerializeField]
	private Teaser rateTeaserPrefab;
	[SerializeField]
	private Teaser classAvailableTeaserPrefab;
	/// <summary>
	/// When the buy branch of Show is taken, one of these is picked at random through GetRandom.
	/// </summary>
	[SerializeField]
	private Teaser[] buyTeaserPrefabs;
	[SerializeField]
	private Teaser missionTeaserPrefab;
	[SerializeField]
	private Teaser doubleRunCoinsTeaserPrefab;
	[SerializeField]
	private Teaser doubleRunCoinsTeaserResultPrefab;
	[SerializeField]
	private Teaser twitterForCoins;
	[SerializeField]
	private Teaser facebookForCoins;
	[SerializeField]
	private Teaser useTicketTeaserPrefab;
	[SerializeField]
	private Teaser useTicketCooldownTeaserPrefab;

	/// <summary>
	/// Local Y of slot 0; slot i sits at verticalOffset + verticalGap * i, so with offset 0 and gap
	/// 10, slot 2 sits at Y 20.
	/// </summary>
	[SerializeField]
	private float verticalOffset;
	/// <summary>
	/// Caps the teasers per Show. Slots are handed out from maxEntries - 1 downward as teasers are
	/// added, so the first teaser takes the highest slot.
	/// </summary>
	[SerializeField]
	private int maxTeaserCount = 3;
	[SerializeField]
	private float verticalGap = 10.0f;
	/// <summary>
	/// A slot's slide-in waits baseTweenDelay + index * additionalTweenDelay seconds; with the
	/// defaults, slot 2 waits 1 + 2 * 0.75 = 2.5 s.
	/// </summary>
	[SerializeField]
	private float additionalTweenDelay = 0.75f;
	[SerializeField]
	private float baseTweenDelay = 1.0f;

	[Header("Ingame texts")]
	[SerializeField]
	private string rateDialogTitleTranslationId = "rate_dialog_title";
	[SerializeField]
	private string rateDialogContentTranslationId = "rate_dialog_content";
	[SerializeField]
	private string rateDialogYesTranslationId = "rate_dialog_optionYes";
	[SerializeField]
	private string rateDialogNoTranslationId = "rate_dialog_optionNo";
	[SerializeField]
	private string rateDialogLaterTranslationId = "rate_dialog_optionLater";

	[Header("Probabilites")]
	[SerializeField]
	private float buyTeaserProbability = 0.23f;
	[SerializeField]
	private float videoAdTeaserProbability = 0.18f;
	[SerializeField]
	private float rateTeaserProbability = 0.35f;
	/// <summary>
	/// Twitter and Facebook are compared to the raw draw rather than a band, so a draw of 0.2 can
	/// yield both the buy teaser and a social teaser.
	/// </summary>
	[SerializeField]
	private float twitterTeaserProbability = 0.35f;
	[SerializeField]
	private float facebookTeaserProbability = 0.35f;

	[Header("Rate links")]
	[SerializeField]
	private string appleAppId;
	[SerializeField]
	private string androidAppUrl = "https://play.google.com/store/apps/details?id=com.welsaren.chickenjump";

	private static TeaserContainer _instance;

	public static TeaserContainer Instance 
	{
		get
		{
			// Unity's overloaded null check also treats a destroyed instance as null, which
			// triggers a scene search for a live one.
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(TeaserContainer)) as TeaserContainer;
			}

			return _instance;
		}
	}

	[Header("Behaviour in score share values")]
	[SerializeField]
	[Tooltip("A good result is assumed, if the score the player got is at least the given percentage of the highest score.")]
	private float goodResultPercentage = 0.8f;

	[SerializeField]
	private bool fallbackValueEnoughCoins = true;

	[SerializeField]
	[Tooltip("DEBUG: if set, a character award is assumed.")]
	private bool wasCharacterAwarded;

	[SerializeField]
	[Tooltip("DEBUG: if set, the availability of a new class is assumed.")]
	private bool isNewClassAvailable;

	[SerializeField]
	[Tooltip("DEBUG: hides the \"rate us\" teaser in the editor, but not in the game.")]
	private bool hideRateTeaserInEditor;

	/// <summary>
	/// These references let ReturnedToTeasers find and swap specific teasers after Show has built
	/// them.
	/// </summary>
	private Teaser presentTeaser;
	private Teaser presentCooldownTeaser;
	private Teaser coinBuyTeaser;
	private Teaser coinBuyCooldownTeaser;
	private Teaser videoAdTeaser;
	private Teaser videoAdCoinDoubleTeaser;
	private Teaser videoAdCoinDoubleTeaserResult;
	private Teaser playAdEarnCoinTeaser;
	private Teaser twitterRewardTeaser;
	private Teaser facebookRewardTeaser;
	private Teaser useTicketTeaser;
	private Teaser useTicketCooldownTeaser;

	/// <summary>
	/// Set by ad callbacks just before ReturnedToTeasers runs, which reads them and resets the ones
	/// it acts on.
	/// </summary>
	private bool coinsRunDoubled;
	private bool videoAdWatched;
	private bool adtrialPlayed;

	/// <summary>
	/// The teasers added in the current Show. Its Count feeds both the slot index and the
	/// maxEntries checks, and a null returned by InstantiateTeaser still fills a slot.
	/// </summary>
	public List<Teaser> instances;
    /// <summary>
    /// Set when the Facebook teaser is added, so the Twitter teaser is skipped in the same Show.
    /// </summary>
    private bool socialTeaserPicked;
	#endregion

	#region properties

	private bool canRate
	{
		get
		{
			// False once the rated pref is set; in the editor it is also false when
			// hideRateTeaserInEditor is on.
			return ((!Application.isEditor || !hideRateTeaserInEditor) && !PlayerPrefsX.GetBool(gameRatedPrefsKey, false));
		}
		set
		{
			PlayerPrefsX.SetBool(gameRatedPrefsKey, !value);
		}
	}

	private float currentTime
	{
		get
		{
			return ((float)Epoch.DateTimeNow().Subtract(DateTime.MinValue).TotalSeconds);
		}
	}

	private bool isNewHighScore
	{
		get
		{
			// Strictly greater, so tying the old high score yields the good-result share instead
			// of the high-score share.
			return score > lastHighScore;
		}
	}

	private bool gotGoodResult
	{
		get
		{
			return score >= lastHighScore * goodResultPercentage;
		}
	}

	private bool hasEnoughCoins
	{
		get
		{
			if (CoinBank.Instance)
			{
				return (CoinBank.Instance.BuyCardForCoinsPossible());
			}

			return fallbackValueEnoughCoins;
		}
	}
	#endregion

	void Awake()
	{
		// Subscribes only on that device flag; the unconditional unsubscribe in OnDestroy is
		// harmless when no handler was added.
		if (Persistence.IPHONEX)
		{
			ScreenOrientationManager.OnScreenChanged += IPHONEXADjust;
		}
	}

	void OnDestroy() { ScreenOrientationManager.OnScreenChanged -= IPHONEXADjust; }

	/// <summary>
	/// Both are set by Show and read by isNewHighScore and gotGoodResult.
	/// </summary>
	private int lastHighScore;
	private int score;

	/// <summary>
	/// Sets the static instance at construction time, so the most recently constructed container is
	/// what Instance returns.
	/// </summary>
	public TeaserContainer()
	{
		_instance = this;
	}

	/// <summary>
	/// Resets the tracked present, coin-buy and doubling teasers and the two pending flags, then
	/// destroys every child. Destroy takes effect at frame end, so old children coexist with new
	/// ones created in the same frame.
	/// </summary>
	public void ClearContainer()
	{
		presentTeaser = null;
		presentCooldownTeaser = null;
		coinBuyTeaser = null;
		coinBuyCooldownTeaser = null;
		videoAdCoinDoubleTeaser = null;
		videoAdCoinDoubleTeaserResult = null;
		coinsRunDoubled = false;
		videoAdWatched = false;


		for (int i = transform.childCount - 1; i >= 0; --i)
		{
			Destroy(transform.GetChild(i).gameObject);
		}
	}

	private void IPHONEXADjust()
	{
		// An aspect of 0.46 shrinks the container to 0.9; 0.56 restores full scale.
		if (ScreenOrientationManager.aspect <= 0.5f)
		{
			transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		else
		{
			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
	}

	public void Show(int currentScore, int highestScore)
	{
		IPHONEXADjust();
		// Must run before the new teasers are parented, since the slot count restarts from the
		// emptied instances list.
		ClearContainer();

		score = currentScore;
		lastHighScore = highestScore;
		// A local copy, because the buy branch lowers it for the rest of this call.
		var maxEntries = maxTeaserCount;
		instances = new List<Teaser>();

		// only one in random mode, the first possible shows up
		var probability = UnityEngine.Random.value;

		// Before any character has been bought with coins, only the big buy teaser appears, at
		// slot maxTeaserCount - 1, and Show returns.
		if (StatisticsManager.statsObject.totalCharactersForCoins == 0)
		{
			coinBuyTeaser = InstantiateTeaser(maxEntries - 1 - instances.Count, coinBuyTeaserPrefabBig, BuyCardForCoinsFirstRun, "buy with coins");
			instances.Add(coinBuyTeaser);
			AnalyticsManager.Instance.NewOnboardingFTUnlockCharacterShown(0);
			return;
		}

		// In premium mode only the coin-buy slot (or its cooldown) and the ticket slot are built;
		// every later offer is skipped.
		if (Persistence.PREMIUM)
		{
			//PREMIUM COINS
			if (hasEnoughCoins)
			{
				coinBuyTeaser = InstantiateTeaser(maxEntries - 1 - instances.Count, coinBuyTeaserPrefab, BuyCardForCoins, "buy with coins");
				instances.Add(coinBuyTeaser);
			}
			else
			{
				coinBuyCooldownTeaser = InstantiateTeaser(maxEntries - 1 - instances.Count, coinBuyCooldownTeaserPrefab, emptyCallback, "coin buy cooldown");
				instances.Add(coinBuyCooldownTeaser);
			}

			//TICKETS
			if (CoinBank.PremiumTicketDropPossible())
			{
				useTicketTeaser = InstantiateTeaser(maxEntries - 1 - instances.Count, useTicketTeaserPrefab, UseTicket, "use ticket for coinchinko");
				instances.Add(useTicketTeaser);
			}
			else
			{
				if (UnityEngine.Random.Range(0, 1) == 0)
				{
					useTicketCooldownTeaser = InstantiateTeaser(maxEntries - 1 - instances.Count, useTicketCooldownTeaserPrefab, emptyCallback, "use ticket cooldown for coinchinko");
					instances.Add(useTicketCooldownTeaser);
				}
			}
			return;
		}

		//PRESENT
		if (instances.Count < maxEntries && PresentManager.isPresentReady)
		{
			presentTeaser = InstantiateTeaser(maxEntries - 1 - instances.Count, presentTeaserPrefab, ReceivePresent, "present");
			AnalyticsManager.Instance.FreeCoinchinkoShown();
			instances.Add(presentTeaser);
		}

		//DUPLICATE COINS
		if (Persistence.HasRewardedAds && instances.Count < maxEntries && StatisticsManager.perRunCoinsCollected >= 3 && SupersonicAds.Instance.IsRewardedVideoAvailable)
		{
			AnalyticsManager.Instance.DoubleRunCoinsAdTeaserShown();
			videoAdCoinDoubleTeaser = InstantiateTeaser(maxEntries - 1 - instances.Count, doubleRunCoinsTeaserPrefab, DoubleRunCoins, "doubleCoins");
			instances.Add(videoAdCoinDoubleTeaser);
		}

		// since the buy teaser is available in this game, we have to decrease the number of selectable
		// teasers otherwise it would never appear
		if (instances.Count < maxEntries - 1 && probability <= buyTeaserProbability)
		{
			maxEntries = maxEntries - 1;
			// buy teaser
			instances.Add(InstantiateTeaser(maxEntries - 1 - instances.Count, buyTeaserPrefabs.GetRandom(), BuyCardForCoins, "buy"));
		}
		else if (probability - buyTeaserProbability <= videoAdTeaserProbability && (SupersonicAds.Instance.IsRewardedVideoAvailable || AdTrialManager.Instance.Available) && (Persistence.HasRewardedAds))
		{
			AnalyticsManager.Instance.EarnCoinsTeaserShown();

            // The adtrial teaser is preferred when the adtrial is available, has an ad and the
            // device is touch; otherwise a rewarded video teaser is built.
            if (AdTrialManager.Instance.Available && AdTrialManager.Instance.IsAdAvailable && Control.TOUCHDEVICE)
            {
                playAdEarnCoinTeaser = InstantiateTeaser(maxEntries - 1 - instances.Count, playAdTeaserPrefab, PlayAdtrial, "play adtrial");
                instances.Add(playAdEarnCoinTeaser);
            }
            else
            {
                videoAdTeaser = InstantiateTeaser(maxEntries - 1 - instances.Count, videoAdTeaserPrefab, WatchAdVideo, "video ad");
                instances.Add(videoAdTeaser);
            }
		}
		else if (probability - buyTeaserProbability - videoAdTeaserProbability <= rateTeaserProbability && canRate && StatisticsManager.statsObject.totalSessions > 1)
		{
			instances.Add(InstantiateTeaser(maxEntries - 1 - instances.Count, rateTeaserPrefab, RateGame, "score share"));
		}

		socialTeaserPicked = false;
		// Both social teasers also require that no present is ready and that the device is a
		// mobile phone.
		if (instances.Count < maxEntries && !SocialRewardManager.facebookReward && probability <= facebookTeaserProbability && !PresentManager.isPresentReady && SystemOrientation.REALDEVICE == SystemOrientation.RealDevice.mobilePhone)
		{
			facebookRewardTeaser = InstantiateTeaser(maxEntries - 1 - instances.Count, facebookForCoins, SocialRewardManager.FacebookClick, "facebook like reward");
			instances.Add(facebookRewardTeaser);
			socialTeaserPicked = true;
		}
		if (instances.Count < maxEntries && !SocialRewardManager.twitterReward && probability <= twitterTeaserProbability && !PresentManager.isPresentReady && SystemOrientation.REALDEVICE == SystemOrientation.RealDevice.mobilePhone && socialTeaserPicked == false)
		{
			twitterRewardTeaser = InstantiateTeaser(maxEntries - 1 - instances.Count, twitterForCoins, SocialRewardManager.TwitterClick, "twitter follow reward");
			instances.Add(twitterRewardTeaser);
		}
		

		// high score
		if(instances.Count < maxEntries && isNewHighScore)
		{
			instances.Add(InstantiateTeaser(maxEntries-1-instances.Count, highScoreShareTeasetPrefab, ShareHighScore, "high score share"));
		}

		// character awarded
		if(instances.Count < maxEntries && wasCharacterAwarded)
		{
			instances.Add(InstantiateTeaser(maxEntries-1-instances.Count, characterAwardedTeaserPrefab, ReceiveAwardedCharacter, "character awarded"));
		}
		// coins to buy
		if(instances.Count < maxEntries && hasEnoughCoins)
		{
			coinBuyTeaser = InstantiateTeaser(maxEntries-1-instances.Count, coinBuyTeaserPrefab, BuyCardForCoins, "buy with coins");
			instances.Add(coinBuyTeaser);
		}
		// good result
		if(instances.Count < maxEntries && gotGoodResult && !isNewHighScore)
		{
			instances.Add(InstantiateTeaser(maxEntries-1-instances.Count, highScoreShareTeasetPrefab, ShareHighScore, "score share"));
		}
		// new class available
		if(instances.Count < maxEntries && isNewClassAvailable)
		{
			instances.Add(InstantiateTeaser(maxEntries-1-instances.Count, classAvailableTeaserPrefab, emptyCallback, "class available"));
		}
		// no presents available, inform a sad user
		if(instances.Count < maxEntries && !PresentManager.isPresentReady) {
			presentCooldownTeaser = InstantiateTeaser(maxEntries-1-instances.Count, presentCooldownTeaserPrefab, emptyCallback, "present cooldown");
			instances.Add(presentCooldownTeaser);
		}
	}
	/// <summary>
	/// A shared no-op passed to teasers whose button should do nothing, in place of null.
	/// </summary>
	private System.Action emptyCallback = () => {};

	/// <summary>
	/// Brings already-built teasers in line with the current state, keeping each replaced teaser in
	/// its old slot; callbacks set their flags before calling it.
	/// </summary>
	public void ReturnedToTeasers()
	{
		GUIGame.Instance.bottomBarResult.SetActive(true);

		// After doubling, the offer becomes its result teaser; the flag is cleared so a later call
		// does not repeat the swap.
		if (videoAdCoinDoubleTeaser != null && coinsRunDoubled)
		{
			coinsRunDoubled = false;
			videoAdCoinDoubleTeaserResult = ReplaceTeaser(videoAdCoinDoubleTeaser, doubleRunCoinsTeaserResultPrefab, emptyCallback, "present cooldown");
			videoAdCoinDoubleTeaser = null;
		}

		// Social teasers disappear once their reward has been claimed.
		if (twitterRewardTeaser != null && SocialRewardManager.twitterReward)
		{
			Destroy(twitterRewardTeaser.gameObject);
		}

		if (facebookRewardTeaser != null && SocialRewardManager.facebookReward)
		{
			Destroy(facebookRewardTeaser.gameObject);
		}

		if (videoAdTeaser != null && videoAdWatched)
		{
			videoAdWatched = false;
			Destroy(videoAdTeaser.gameObject);
		}

        if (playAdEarnCoinTeaser != null && adtrialPlayed)
        {
            adtrialPlayed = false;
            Destroy(playAdEarnCoinTeaser.gameObject);
        }

        // Switches the present teaser to or from its cooldown, depending on whether a present is
        // ready; if it stays in cooldown, only its display is refreshed.
        if (presentTeaser != null && !PresentManager.isPresentReady)
		{
			presentCooldownTeaser = ReplaceTeaser(presentTeaser, presentCooldownTeaserPrefab, emptyCallback, "present cooldown");
			presentTeaser = null;
		}
		else if (presentCooldownTeaser && PresentManager.isPresentReady)
		{
			presentTeaser = ReplaceTeaser(presentCooldownTeaser, presentTeaserPrefab, ReceivePresent, "present");
			presentCooldownTeaser = null;
		}
		else if (presentCooldownTeaser)
		{
			var presentCooldown = presentCooldownTeaser.GetComponent<PresentCooldownTeaser>();
			if (presentCooldown != null)
			{
				presentCooldown.Refresh();
			}
		}

		// Same swap-or-refresh pattern for coin buying, keyed on whether a card can be bought for
		// coins.
		if (coinBuyTeaser != null && !CoinBank.Instance.BuyCardForCoinsPossible())
		{
			coinBuyCooldownTeaser = ReplaceTeaser(coinBuyTeaser, coinBuyCooldownTeaserPrefab, emptyCallback, "coin buy cooldown");
			coinBuyTeaser = null;
		}
		else if (coinBuyCooldownTeaser != null && CoinBank.Instance.BuyCardForCoinsPossible())
		{
			coinBuyTeaser = ReplaceTeaser(coinBuyCooldownTeaser, coinBuyTeaserPrefab, BuyCardForCoins, "coin buy");
			coinBuyCooldownTeaser = null;
		}
		else if (coinBuyCooldownTeaser != null)
		{
			var coinBuyCooldown = coinBuyCooldownTeaser.GetComponent<CoinBuyCooldownTeaser>();
			if (coinBuyCooldown != null)
			{
				coinBuyCooldown.Refresh();
			}
		}

		// Same swap-or-refresh pattern for tickets, keyed on whether a premium ticket drop is
		// possible.
		if (useTicketTeaser != null && !CoinBank.PremiumTicketDropPossible())
		{
			useTicketCooldownTeaser = ReplaceTeaser(useTicketTeaser, useTicketCooldownTeaserPrefab, emptyCallback, "use ticket cooldown");
			useTicketTeaser = null;
		}
		else if (useTicketCooldownTeaser != null && CoinBank.PremiumTicketDropPossible())
		{
			useTicketTeaser = ReplaceTeaser(useTicketCooldownTeaser, useTicketTeaserPrefab, UseTicket, "use ticket");
			useTicketCooldownTeaser = null;
		}
		else if (useTicketCooldownTeaser != null)
		{
			var ticketsCooldown = useTicketCooldownTeaser.GetComponent<TicketsNeededCooldownTeaser>();
			if (ticketsCooldown != null)
			{
				ticketsCooldown.Refresh();
			}
		}
	}

	/// <summary>
	/// Returns null when the prefab is null or has no Teaser component; in the latter case the copy
	/// stays as an inactive child until ClearContainer destroys it.
	/// </summary>
	private Teaser InstantiateTeaser(int index, Teaser prefab, Action callback, string name = null)
	{
		if (prefab != null)
		{
			GameObject teaserInstance = GameObject.Instantiate(prefab.gameObject);
			teaserInstance.SetActive(false);
			// Passing false keeps the prefab's local values, so the localPosition set next is
			// measured from this container.
			teaserInstance.transform.SetParent(transform, false);
			teaserInstance.transform.localPosition = new Vector3(0, verticalOffset + verticalGap * index, 0);

			var teaser = teaserInstance.GetComponent<Teaser>();

			if (teaser)
			{
				teaser.Initialize(callback);

				// Slides the teaser to local X -830 over 0.5 s after its slot delay;
				// SetUpdate(true) keeps the tween running while Time.timeScale is 0.
				teaserInstance.transform.DOLocalMoveX(-830, 0.5f, false).SetDelay(baseTweenDelay + index * additionalTweenDelay).SetEase(Ease.OutExpo).SetUpdate(true);
				teaserInstance.SetActive(true);

				// ReplaceTeaser reads this index to put a replacement in the same slot.
				teaser.idx = index;

				return teaser;
			}
			else
			{
				return null;
			}
		}
		else
		{
			return null;
		}
	}

	public void UseTicket()
	{
		// Premium players spend tickets when a ticket drop is possible; others use a paid drop
		// only when COINCHINKODROPS is above zero, and otherwise nothing happens.
		if (Persistence.PREMIUM)
		{
			if (CoinBank.PremiumTicketDropPossible())
			{
				CoinBank.Instance.TicketsCoinchinkoDrop(true);
			}
		}
		else
		{
			if (CoinBank.COINCHINKODROPS > 0)
			{
				CoinBank.Instance.PaidCoinchinkoDrop(true);
			}
		}
	}

	public void ReceivePresent()
	{
		AnalyticsManager.Instance.FreeCoinchinkoClicked();
		// The reconciliation reads PresentManager.isPresentReady before
		// PresentManager.ReceivePresent is called.
		ReturnedToTeasers();
		PresentManager.ReceivePresent();
	}

	public void DoubleRunCoins()
	{
		SoundManager.Instance.TempMute(true);
		// The same handler is passed for both callbacks, so whichever one fires runs the doubling
		// reward path.
		SupersonicAds.Instance.ShowRewardedVideo(DoubleCoinsAdsResult, DoubleCoinsAdsResult);
	}

	public void DoubleCoinsAdsResult()
	{
		OptionsManager.videosWatched++;
		// Must be set before ReturnedToTeasers, which swaps the doubling teaser for its result
		// only while this flag is true.
		coinsRunDoubled = true;
		ReturnedToTeasers();
		SoundManager.Instance.TempMute(false);
		// Adds the run's coins a second time, which doubles them.
		CoinBank.Instance.AddCoins(StatisticsManager.perRunCoinsCollected);
        AnalyticsManager.Instance.DoubleRunCoinsAdWatched();
        SupersonicAds.Instance.LastVideoAdWatchTime = Epoch.DateTimeNow();
	}

	public void WatchAdVideo()
	{
		SoundManager.Instance.TempMute(true);
		AnalyticsManager.Instance.EarnCoinsClicked();
		SupersonicAds.Instance.ShowRewardedVideo(HandleRewardedVideoResult, HandleRewardedVideoResult);
	}

	private void HandleRewardedVideoResult()
	{
		// Set first, so that ReturnedToTeasers removes the video teaser before the scene switches
		// to Pachinko in video-ad mode.
		videoAdWatched = true;
		OptionsManager.videosWatched++;
		ReturnedToTeasers();
		SoundManager.Instance.TempMute(false);
		PachinkoController.FORCEMODE = PachinkoController.Pachinko.videoAd;
		AnalyticsManager.Instance.GameOverVideoAdWatched();
		ScenesManager.Instance.ToPachinko();
        SupersonicAds.Instance.LastVideoAdWatchTime = Epoch.DateTimeNow();
	}

    public void PlayAdtrial()
    {
        AnalyticsManager.Instance.EarnCoinsClicked();
        AdTrialManager.Instance.RequestAd(AdtrialSucceeded, AdtrialFailed);
    }

    private void AdtrialSucceeded()
    {
        // Both adtrial outcomes mark the teaser as used and remove it; only success forces
        // video-ad mode and leaves for Pachinko.
        adtrialPlayed = true;
        OptionsManager.videosWatched++;
        ReturnedToTeasers();
        SoundManager.Instance.TempMute(false);
        PachinkoController.FORCEMODE = PachinkoController.Pachinko.videoAd;
        AnalyticsManager.Instance.GameOverVideoAdWatched();
        ScenesManager.Instance.ToPachinko();
        AnalyticsManager.Instance.AdtrialPlayed(true);
    }

    private void AdtrialFailed()
    {
        adtrialPlayed = true;
        OptionsManager.videosWatched++;
        ReturnedToTeasers();
        SoundManager.Instance.TempMute(false);
        AnalyticsManager.Instance.GameOverVideoAdWatched();
        AnalyticsManager.Instance.AdtrialPlayed(false);
    }

	public void BuyCardForCoinsFirstRun()
	{
		// With too few coins, the not-enough-coins panel is forced open; otherwise the single
		// reveal starts. The bottom bar is shown in both cases.
		AnalyticsManager.Instance.NewOnboardingFTUnlockCharacterShown(4);

		if (CoinBank.COINS < GameSettings.COINSBANK_CARDCOST)
		{
			GuiOverlayWindowManager.Instance.ForceShowPanel(GuiOverlayWindowManager.Panel.notEnoughCoins);
        }
        else
        {
            CharacterBank.Instance.currentPurchaseSourceLocation = CharacterBank.bpurchaseSourceLocation.gameover;
            ScenesManager.Instance.ToSingleReveal();
		}
        GUIGame.Instance.bottomBarResult.SetActive(true);
    }

	public void BuyCardForCoins()
	{
        CharacterBank.Instance.currentPurchaseSourceLocation = CharacterBank.bpurchaseSourceLocation.gameover;
        ScenesManager.Instance.ToSingleReveal();
	}

	public void BuyCardset()
	{
		Debug.Log("Cardset buying not implemented yet...");
	}
	
	public void RateGame()
	{
		// Cleared before the dialog opens, so "later" also hides the teaser for good, because
		// OnRemindCallback leaves the stored pref unchanged.
		canRate = false;
		Debug.Log(rateDialogTitleTranslationId + ": " + TranslationManager.GetUITranslation(rateDialogTitleTranslationId));
		// The constructor takes the texts in the order title, content, yes, later, no.
		MNRateUsPopup rateDialog = new MNRateUsPopup(TranslationManager.GetUITranslation(rateDialogTitleTranslationId), TranslationManager.GetUITranslation(rateDialogContentTranslationId), TranslationManager.GetUITranslation(rateDialogYesTranslationId), TranslationManager.GetUITranslation(rateDialogLaterTranslationId), TranslationManager.GetUITranslation(rateDialogNoTranslationId));

		rateDialog.SetAppleId(appleAppId);
		rateDialog.SetAndroidAppUrl(androidAppUrl);

		rateDialog.AddDeclineListener(OnDeclinedCallback);
		rateDialog.AddRateUsListener(OnRatedCallback);
		rateDialog.AddRemindListener(OnRemindCallback);

		rateDialog.Show();
	}

	public void OnRatedCallback() 
	{
		canRate = false;
	}
	
	public void OnRemindCallback() 
	{
	}

	public void OnDeclinedCallback() 
	{
		canRate = false;
	}

	public void MissionAccomplishedReward()
	{
		Debug.Log("Mission accomplish not implemented yet...");
	}

	public void ReceiveAwardedCharacter()
	{
        Debug.Log("Awarded character receiving not implemented yet...");
	}

	public void ShareHighScore()
	{
        // When JUMPPADS is set, the share panel is never shown.
        if (Persistence.JUMPPADS)
        {
            return;
        }
            
		GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.manualScoreShare);
	}

	[SerializeField]
	private static string highscoreShareTitle = "share_game_highscore_title";
	[SerializeField]
	private static string highscoreShareMessage = "share_game_highscore_msg";

	/// <summary>
	/// Kills the old teaser's tweens through a DOKill message, which components without that method
	/// ignore, then destroys it. The replacement is built at the same index and sibling position,
	/// and it replays its slide-in with that slot's delay.
	/// </summary>
	Teaser ReplaceTeaser(Teaser toReplace, Teaser replacedByPrefab, Action newCallback, string name = null)
	{
		var oldTransform = toReplace.transform;
		var index = toReplace.idx;
		var parent = oldTransform.parent;
		toReplace.gameObject.BroadcastMessage("DOKill", SendMessageOptions.DontRequireReceiver);
		Destroy(toReplace.gameObject);
		var newTeaser = InstantiateTeaser(index, replacedByPrefab, newCallback, name);
		newTeaser.transform.SetSiblingIndex(index);
		return newTeaser;
	}
}
