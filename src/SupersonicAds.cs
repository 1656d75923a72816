/*
 * Sets up the IronSource ad SDK as one persistent object and decides when to show rewarded videos
 * and interstitials. Awake claims the static instance, and Start downloads a JSON config of
 * per-placement interstitial percentages and a cooldown. It also starts the SDK, subscribes to its
 * events and preloads an interstitial. An interstitial shows only if one is loaded, the time field
 * has passed the cooldown and a random roll succeeds. The close and failure events reset the
 * timer, reload the ad and restore sound.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Fabric.Answers;
using Rewired;
using SmartLocalization;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SupersonicAds : MonoBehaviour
{
    /// <summary>
    /// If no instance has run Awake yet, this logs an error and returns null.
    /// </summary>
    public static SupersonicAds Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("Error, SupersonicAds isn't initialize");
            }

            return _instance;
        }
    }

    public bool IsRewardedVideoAvailable { get { return IronSource.Agent.isRewardedVideoAvailable(); } }

    /// <summary>
    /// The time is stored as ticks in PlayerPrefs. If nothing was ever saved, this returns DateTime
    /// with 0 ticks, which is DateTime.MinValue.
    /// </summary>
    public DateTime LastVideoAdWatchTime { get { return new DateTime(PlayerPrefsX.GetLong(lastVideoAdWatchTicksPrefsKey, 0)); } set { PlayerPrefsX.SetLong(lastVideoAdWatchTicksPrefsKey, value.Ticks); } }
    public bool IsInterstitialAvailable { get { return IronSource.Agent.isInterstitialReady(); } }

    private const string CONFIG_INTERSTITIAL_URL = "https://static.publisher.example/Edition/GamePublic/GameAdsConfig.json";

    private static SupersonicAds _instance;

    [SerializeField] private string iosAppkey;
    [SerializeField] private string androidAppKey;

    private const string lastVideoAdWatchTicksPrefsKey = "videoAds.lastWatchTime";
    private const string lastInterstitialShowedPrefsKey = "interstitial.lastWatchTime";

    private Action _callbackOnRewardedSuccess;
    private Action _callbackOnRewardedFailed;


    public enum AdsPlacement { LAUNCH, AFTER_PACHINKO, AFTER_RUN, AFTER_CARD_FOR_COINS, UNKNOW, NONE };
    void Awake()
    {
        if (_instance != null)
        {
            // Only the first instance stays active. Later copies disable themselves and do not
            // take over the static field.
            enabled = false;
            return;
        }
        Debug.Log("IRONSOURCE INIT");
        DontDestroyOnLoad(this.gameObject);
        _instance = this;
    }

    bool launchDone = false;
    public float time = 0;
    void Start()
    {
        
        Init();
    }


    void Init()
    {
        configInterstitial = new ConfigInterstitial();
        StartCoroutine(InitInterstitialParams());

        IronSource.Agent.init(androidAppKey);
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;

        IronSourceEvents.onInterstitialAdLoadFailedEvent += OnInterstitialLoadFailedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += OnInterstitialAdClosedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += OnInterstitialAdStart;

        // Starting at the cooldown value lets the first interstitial pass the cooldown check after
        // one frame. The value comes from the default config, because the download has not
        // finished yet.
        time = configInterstitial.cooldown_interstitial;
        LoadInterstitial();
    }

	void Update () {
        // This counts scaled game time since the last ad event and is compared against the
        // cooldown in seconds.
        time += Time.deltaTime;
	}

    void OnApplicationPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }

    void CheckIronSrcIntegration()
    {
        IronSource.Agent.validateIntegration();
    }

    public void ShowRewardedVideo(Action successCallback = null, Action failedCallback = null)
    {
        // The callbacks are stored even when no video is available. In that case nothing is shown
        // and they stay until the next video event or call.
        _callbackOnRewardedSuccess = successCallback;
        _callbackOnRewardedFailed = failedCallback;

        if (IsRewardedVideoAvailable)
        {
            IronSource.Agent.showRewardedVideo();
        }
    }

    private bool IsTimeBetweenTwoInterstitialOk()
    {
        return (time > configInterstitial.cooldown_interstitial);
    }

    private bool HasChanceToSeeInterstitial(AdsPlacement placement)
    {
        int percentage = GetPercentage(placement);

        if (percentage == 0)
        {
            return false;
        }
        else if (percentage == 100)
        {
            return true;
        }

        // The roll is an integer from 0 to 100 inclusive. With a percentage of 35, 35 of the 101
        // values pass. Any value above 100 always passes, and a negative value never does.
        int rand = UnityEngine.Random.Range(0, 101); 

        return rand < percentage;
    }

    public bool ShowInterstitial(AdsPlacement placement = AdsPlacement.UNKNOW)
    {
        if (placement == AdsPlacement.LAUNCH && launchDone ) {
            return false;
        }


        // Because of short-circuiting, the random roll only happens after the availability and
        // cooldown checks pass.
        if (IsInterstitialAvailable && IsTimeBetweenTwoInterstitialOk() && HasChanceToSeeInterstitial(placement))
        {
            IronSource.Agent.showInterstitial(placement.ToString());
            currentPlacement = placement;
            time = 0;
            // A launch interstitial is allowed once per session, because launchDone is not saved.
            if (placement == AdsPlacement.LAUNCH) {
                launchDone = true;

            }
            return true;
        }

        return false;
    }

    private void LoadInterstitial()
    {
        IronSource.Agent.loadInterstitial();
    }


    private int GetPercentage(AdsPlacement placement)
    {
        switch (placement)
        {
            case AdsPlacement.LAUNCH:
                return configInterstitial.display_launch;
            case AdsPlacement.AFTER_CARD_FOR_COINS:
                return configInterstitial.display_aftercardforcoins;
            case AdsPlacement.AFTER_PACHINKO:
                return configInterstitial.display_afterpachinko;
            case AdsPlacement.AFTER_RUN:
                return configInterstitial.display_afterrun;
            // UNKNOW and any other value, including NONE, use the global percentage.
            case AdsPlacement.UNKNOW:
                return configInterstitial.display_global;
            default:
                return configInterstitial.display_global;
        }
    }

    
    #region METHODS PRIVATE

    private void RewardedVideoAdClosedEvent()
    {
        if (_callbackOnRewardedFailed != null)
        {
            // The closed event delivers the failure callback. Whichever of the two events comes
            // first clears both callbacks, so the later event finds nothing to call.
            _callbackOnRewardedFailed();
        }
        ReinitCallbacks();
        time = 0;
    }
    private void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        if (_callbackOnRewardedSuccess != null)
        {
            _callbackOnRewardedSuccess();
        }
        ReinitCallbacks();
        // A rewarded video also restarts the interstitial cooldown.
        time = 0;
    }

    private void ReinitCallbacks()
    {
        _callbackOnRewardedFailed = null;
        _callbackOnRewardedSuccess = null;
    }

	SupersonicAds.AdsPlacement currentPlacement=SupersonicAds.AdsPlacement.NONE;
	void OnInterstitialLoadFailedEvent(IronSourceError error){
		Answers.LogCustom("SupersonicAds::OnInterstitialLoadFailedEvent::"+error.getDescription());
		currentPlacement=SupersonicAds.AdsPlacement.NONE;
		// After a load failure, the placement is cleared and a new load starts right away.
		LoadInterstitial ();
	}
    private void OnInterstitialAdStart()
    {
        if (SoundManager.Instance != null)
        {
			SoundManager.Instance.TempMute (true);
        }
    }

    private void OnInterstitialAdClosedEvent()
    {
        // Only an interstitial shown at AFTER_RUN continues the game-over flow when it closes.
        if (currentPlacement == AdsPlacement.AFTER_RUN)
        {
            InterstitialsManager.Instance.GameOverCallback();
        }

        currentPlacement = AdsPlacement.NONE;
        time = 0;
        // The next interstitial is preloaded so IsInterstitialAvailable can become true again.
        LoadInterstitial();
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.TempMute(false);
        }
    }
    #endregion
    #region JSON_CLASS

    [Serializable]
    private class ConfigInterstitial
    {
        public int display_afterpachinko = 0;
        public int display_aftercardforcoins = 0;
        public int display_global = 35;
        public int display_afterrun = 33;
        public int cooldown_interstitial = 100;
        public int display_launch = 50;
    }

    #endregion

    private ConfigInterstitial configInterstitial = new ConfigInterstitial();

    private IEnumerator InitInterstitialParams()
    {
        WWW www = new WWW(CONFIG_INTERSTITIAL_URL);

        yield return www;

        //Got answer
        if (www.text != null && www.text != string.Empty)
        {
            // A non-empty response replaces the whole config object. An empty response leaves the
            // defaults in place and logs the error along with the requested address.
            configInterstitial = JsonUtility.FromJson<ConfigInterstitial>(www.text);
            Answers.LogCustom("SupersonicAds::InitInterstitialParams::Server configuration loaded");
        }
        else
        {
            string name = "SupersonicAds::InitInterstitialParams::ERROR on Load";
            Dictionary<string, object> dico = new Dictionary<string, object>();

            dico.Add("error", www.error);
            dico.Add("urlCalled", CONFIG_INTERSTITIAL_URL);

            Answers.LogCustom(name, dico);
        }
    }
}
