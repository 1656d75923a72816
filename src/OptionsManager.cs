/*
 * Keeps player options, onboarding flags, counters and debug switches in PlayerPrefs through
 * PlayerPrefsX, each as a static property whose key constant is declared at the top. Every getter
 * reads the stored value with its own default, so a key never written reads as that default. Every
 * setter compares with the getter first and returns early when nothing changes, so the write and
 * any side effect run only on a real change. A few setters also push the value elsewhere: into
 * Persistence or TranslationManager, to the shadow manager, or to notification scheduling.
 */
using UnityEngine;

/// <summary>
/// Not a MonoBehaviour: all members are static and need no scene object.
/// </summary>
public class OptionsManager 
{
	/// <summary>
	/// These strings are the stored names; renaming one leaves the old stored value unread, and the
	/// property falls back to its default.
	/// </summary>
	public const string presentNotificationsOnPrefsKey = "options.presentNotifications";
	public const string shadowsEnabledPrefsKey = "options.shadowsEnabled";
	public const string musicEnabledPrefsKey = "options.musicEnabled";
	public const string soundEnabledPrefsKey = "options.soundEnabled";
	public const string bloodEnabledPrefsKey = "options.bloodEnabled";
	public const string tipsEnabledPrefsKey = "options.tipsEnabled";
	public const string presentNotificationsOverlayShownPrefsKey = "options.presentOverlaysShown";
	public const string presentTipShownPrefsKey = "tutorial.presentTipShown";
	public const string collectionVisitedPrefsKey = "onboarding.collectionVisited";
	public const string playersChangedShownPrefsKey = "onboarding.playersChangedShown";
	public const string modeChangedShownPrefsKey = "onboarding.modeChangedShown";
	public const string skillTutorialPlayedPrefsKey = "onboarding.skillTutorial";
	public const string anyCoinCardRevealedPrefsKey = "onboarding.cardRevealed";
	public const string googlePlayServicesInitTriesOnLoadKey = "options.googlePlayServicesInit";
	public const string useContinuePrefsKey = "debug.useContinue";
	
	//New UI
	public const string showGameModesKey = "options.showGameModes";
	public const string videosWatchedKey = "options.videosWatched";
	public const string coinchinkoSharedKey = "stats.coinchinkoShared";
	public const string scoreSharedKey = "stats.scoreShared";
	public const string pachinkoDropsKey = "stats.pachinkoDrops";
	public const string showXPSequenceKey = "options.showXPSequence";
	public const string doDebugSpawnKey = "debug.debugSpawn";
	public const string debugOnKey = "debug.DebugOn";
	public const string randomFirstSpawnKey = "system.randomFirstSpawn";
	public const string advancedJumpModeKey = "options.advancedJumpMode";
	public const string translationDebugKey = "options.translationDebug";
	
	public const string GO8BITWAVESKey = "options.GO8BITWAVES";
	
	public const string blockGooglePlayServicesLoginKey = "system.googlePlayServicesBlock";
	
	public const string premiumVersionKey = "system.premiumVersion";
	
	public static bool isPremiumVersion
	{
		get
		{
			// False when the key was never written.
			return PlayerPrefsX.GetBool(premiumVersionKey, false);
		}
		set
		{
			// The comparison includes the default, so setting false on a fresh install stores
			// nothing and the key stays unwritten.
			bool before = isPremiumVersion;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(premiumVersionKey, value);
		}
	}
	
	public static bool blockPlayServices
	{
		get
		{
			return PlayerPrefsX.GetBool(blockGooglePlayServicesLoginKey, false);
		}
		set
		{
			bool before = blockPlayServices;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(blockGooglePlayServicesLoginKey, value);
		}
	}
	
	public static int GO8BITWAVES
	{
		get
		{
			// Reads as 40 when unset; any int can be stored.
			return PlayerPrefsX.GetInt(GO8BITWAVESKey, 40);
		}
		set
		{
			int before = GO8BITWAVES;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetInt(GO8BITWAVESKey, value);
		}
	}
	
	public static bool translationDebug
	{
		get
		{
			return PlayerPrefsX.GetBool(translationDebugKey, false);
		}
		set
		{
			bool before = translationDebug;
			if(value == before)
			{
				return;
			}
			// TranslationManager.DEBUG follows only changes made here; reading the property does
			// not set it.
			TranslationManager.DEBUG = value;
			PlayerPrefsX.SetBool(translationDebugKey, value);
		}
	}
	
	public static bool advancedJumpMode
	{
		get
		{
			//If we have jumppads enabled for our game level  turn on advanced jumping
			if(Persistence.JUMPPADS)
			{
				// With jump pads the unset default is true, otherwise false; a stored value wins
				// either way.
				return PlayerPrefsX.GetBool(advancedJumpModeKey, true);	
			}
			return PlayerPrefsX.GetBool(advancedJumpModeKey, false);
		}
		set
		{
			// The comparison uses the JUMPPADS-dependent default, so with jump pads on, setting
			// true on a fresh install is a no-op and Persistence.ADVANCEDJUMPMODE is not written.
			bool before = advancedJumpMode;
			if(value == before)
			{
				return;
			}
			Persistence.ADVANCEDJUMPMODE = value;
			PlayerPrefsX.SetBool(advancedJumpModeKey, value);
		}
	}
	
	public static bool debugOn
	{
		get
		{
			return PlayerPrefsX.GetBool(debugOnKey, false);
		}
		set
		{
			bool before = debugOn;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(debugOnKey, value);
		}
	}
	
	//This is to set the debug spawn on or off
	public static bool doDebugSpawn
	{
		get
		{
			return PlayerPrefsX.GetBool(doDebugSpawnKey, false);
		}
		set
		{
			bool before = doDebugSpawn;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(doDebugSpawnKey, value);
		}
	}
	
	public static bool showXPSequence
	{
		get
		{
			// Defaults to true, so the sequence shows until switched off.
			return PlayerPrefsX.GetBool(showXPSequenceKey, true);
		}
		set
		{
			bool before = showXPSequence;
			if(value == before)
			{
				return;
			}
			
			PlayerPrefsX.SetBool(showXPSequenceKey, value);
			// Persistence.ShowXPSEQUENCE is updated only on a change, after the value is stored.
			Persistence.ShowXPSEQUENCE = value;
		}
	}
	
	public static int pachinkoDrops
	{
		get
		{
			// The count counters here (drops, shares, videos) read 0 when unset; setters store any
			// int, including negatives, without checking.
			return PlayerPrefsX.GetInt(pachinkoDropsKey, 0);
		}
		set
		{
			int before = pachinkoDrops;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetInt(pachinkoDropsKey, value);
		}
	}
	
	public static int coinchinkoShared
	{
		get
		{
			return PlayerPrefsX.GetInt(coinchinkoSharedKey, 0);
		}
		set
		{
			int before = coinchinkoShared;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetInt(coinchinkoSharedKey, value);
		}
	}
	
	//This is how many times you have shared a high score
	public static int scoreShared
	{
		get
		{
			return PlayerPrefsX.GetInt(scoreSharedKey, 0);
		}
		set
		{
			int before = scoreShared;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetInt(scoreSharedKey, value);
		}
	}
	
	//This set the count of videos the players saw
	public static int videosWatched
	{
		get
		{
			return PlayerPrefsX.GetInt(videosWatchedKey, 0);
		}
		set
		{
			int before = videosWatched;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetInt(videosWatchedKey, value);
		}
	}
	
	//Get the value to see if player wants to see a chooser of driver before game
	public static bool showGameModes
	{
		get
		{
			// Unset default is true on other devices and false on touch devices, so a stored value
			// is needed to change either.
			bool show = true;
			if(Control.TOUCHDEVICE)
			{
				show = false;
			}
			
			return PlayerPrefsX.GetBool(showGameModesKey, show);
		}
		set
		{
			bool before = showGameModes;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(showGameModesKey, value);
		}
	}
	
	public static bool skillTutorialPlayed
	{
		get
		{
			return PlayerPrefsX.GetBool(skillTutorialPlayedPrefsKey, false);
		}
		set
		{
			bool before = skillTutorialPlayed;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(skillTutorialPlayedPrefsKey, value);
		}
	}
	
	public static bool modeChangedShown
	{
		get
		{
			return PlayerPrefsX.GetBool(modeChangedShownPrefsKey, false);
		}
		set
		{
			bool before = modeChangedShown;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(modeChangedShownPrefsKey, value);
		}
	}
	
	public static bool playersChangedShown
	{
		get
		{
			return PlayerPrefsX.GetBool(playersChangedShownPrefsKey, false);
		}
		set
		{
			bool before = playersChangedShown;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(playersChangedShownPrefsKey, value);
		}
	}
	
	public static bool collectionVisited
	{
		get
		{
			return PlayerPrefsX.GetBool(collectionVisitedPrefsKey, false);
		}
		set
		{
			bool before = collectionVisited;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(collectionVisitedPrefsKey, value);
		}
	}
	
	public static bool useContinue
	{
		get
		{
			// Unlike the other debug keys, this one defaults to true.
			return PlayerPrefsX.GetBool(useContinuePrefsKey, true);
		}
		set
		{
			bool before = useContinue;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(useContinuePrefsKey, value);
		}
	}
	
	public static int gameServicesConnectionTries
	{
		get
		{
			// Stored under the Play Services init key and reads 0 when unset.
			return PlayerPrefsX.GetInt(googlePlayServicesInitTriesOnLoadKey, 0);
		}
		set
		{
			int before = gameServicesConnectionTries;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetInt(googlePlayServicesInitTriesOnLoadKey, value);
		}
	}
		
	public static bool anyCoinCardRevealed
	{
		get
		{
			return PlayerPrefsX.GetBool(anyCoinCardRevealedPrefsKey, false);
		}
		set
		{
			bool before = anyCoinCardRevealed;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(anyCoinCardRevealedPrefsKey, value);
		}
	}
	
	public static int notificationOverlayShown
	{
		get
		{
			// Stored as an int, with 0 when unset.
			return PlayerPrefsX.GetInt(presentNotificationsOverlayShownPrefsKey, 0);
		}
		set
		{
			int before = notificationOverlayShown;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetInt(presentNotificationsOverlayShownPrefsKey, value);
		}
	}
	
	public static int presentTipShown
	{
		get
		{
			return PlayerPrefsX.GetInt(presentTipShownPrefsKey, 0);
		}
		set
		{
			int before = presentTipShown;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetInt(presentTipShownPrefsKey, value);
		}
	}
	
	public static bool tipsEnabled
	{
		get
		{
			// Tips default to on, blood below to off.
			return PlayerPrefsX.GetBool(tipsEnabledPrefsKey, true);
		}
		set
		{
			bool before = tipsEnabled;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(tipsEnabledPrefsKey, value);
		}
	}
	
	public static bool bloodEnabled
	{
		get
		{
			return PlayerPrefsX.GetBool(bloodEnabledPrefsKey, false);
		}
		set
		{
			bool before = bloodEnabled;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(bloodEnabledPrefsKey, value);
		}
	}
	
	public static bool presentNotificationsEnabled
	{
		get
		{
			// Defaults to off, so nothing is scheduled until the player turns it on.
			return PlayerPrefsX.GetBool(presentNotificationsOnPrefsKey, false);
		}
		set
		{
			bool before = presentNotificationsEnabled;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(presentNotificationsOnPrefsKey, value);	
			
			// After storing, turning on schedules the present notifications and turning off
			// cancels them.
			if(value)
			{
				NotificationManager.SchedulePresentNotifications(true);
			}
			else
			{
				NotificationManager.CancelPresentNotifications();
			}
		}
	}
	
	public static bool soundEnabled
	{
		get
		{
			// Sound, shadows and music all default to on.
			return PlayerPrefsX.GetBool(soundEnabledPrefsKey, true);
		}
		set
		{
			bool before = soundEnabled;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(soundEnabledPrefsKey, value);
		}
	}
	
	public static bool shadowsEnabled
	{
		get
		{
			return PlayerPrefsX.GetBool(shadowsEnabledPrefsKey, true);
		}
		set
		{
			bool before = shadowsEnabled;
			if(value == before)
			{
				return;
			}
			
			// ShadowManager.SetShadows runs before the new value is stored.
			ShadowManager.Instance.SetShadows();
			
			PlayerPrefsX.SetBool(shadowsEnabledPrefsKey, value);
		}
	}
	
	public static bool musicEnabled
	{
		get
		{
			return PlayerPrefsX.GetBool(musicEnabledPrefsKey, true);
		}
		set
		{
			bool before = musicEnabled;
			if(value == before)
			{
				return;
			}
			PlayerPrefsX.SetBool(musicEnabledPrefsKey, value);
		}
	}
}
