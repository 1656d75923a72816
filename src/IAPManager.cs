/*
 * Wraps the UM_InAppPurchaseManager billing client for in-app purchases of character card packs
 * and items. Start reads a saved restore flag and connects. Update keeps reconnecting while the
 * player is not premium. Purchase requests attach a one-shot OnPurchaseFinished listener that
 * removes ads, logs analytics and reports success to the caller. Product ids follow the pattern
 * "cardpack_N", and N is read back to call CharacterBank.DoublePurchase.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using SmartLocalization;

public class IAPManager : MonoBehaviour {
	public string 	localCurrency="$";
	/// <summary>
	/// These are fallback prices indexed by character class, used when the store has no product
	/// data yet.
	/// </summary>
	public string[] localPrices;
	private string 	defaultPriceAndCurrency = "0.11 $";
    public bool     isRestoring = false;
    private float   timer;

    //Store restores purchase flag here as to keep 
    //the restore overhead outside of the store plugin
    public bool     purchasesRestored = false;
    /// <summary>
    /// This PlayerPrefs key persists purchasesRestored across sessions.
    /// </summary>
    private string  restoreStoreKey = "system.IAPRestored";

    public static bool isOnline
	{
		get
		{
			return UM_InAppPurchaseManager.Client.IsConnected;
		}
	}
	
	public static IAPManager Instance
	{
		get
		{
			if( _instance == null)
			{
				_instance = (IAPManager)FindObjectOfType( typeof(IAPManager) );
			}
			return _instance;
		}
	}

	private static IAPManager _instance;
	
	public void RestorePurchases()
    {
        // Returns early when purchases were already restored or a restore is in progress.
        // Otherwise it only marks that a restore is running.
        if (purchasesRestored)
        {
            return;
        }

        if (isRestoring)
        {
            return;
        }

        isRestoring = true;
        
        if(!UM_InAppPurchaseManager.Client.IsConnected)
		{
			return;
		}
    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {

        if (result.isSuccess)
        {
            // Checks are substring matches on the product id, so one id can trigger more than one
            // branch.
            if (result.product.id.Contains("cardpack"))
            {
                RestoreSet(result);  //Store card restores
            }
            if (result.product.id.Contains("remove_ads"))
            {
                RestoreAdsItem(result);
            }
            if (result.product.id.Contains("coinchinko_pack"))
            {
                RestoreItem(result);
            }

            //Stores restores complete
            PlayerPrefsX.SetBool(restoreStoreKey, true);
            purchasesRestored = true;
        }
    }

    void Update()
	{
        if (Persistence.PREMIUM)
        {
            return;
        }

        if (UM_InAppPurchaseManager.Client.IsConnected == false)
		{
            Connect();
		}
    }

    void RestoreAdsItem(UM_PurchaseResult result)
    {
        
    }

    /// <summary>
    /// On success, this removes ads and tells CoinBank the coin-drop purchase was restored.
    /// </summary>
    void RestoreItem(UM_PurchaseResult result)
	{
        if (result.isSuccess)
        {
            IAPRemoveAds.RemoveAds();
            CoinBank.Instance.CoinchinkoDropPurchaseRestoreComplete(true);
        }
    }
    void RestoreSet(UM_PurchaseResult result)
    {
        if(result.isSuccess)
		{
			IAPRemoveAds.RemoveAds();

			// Matches only "cardpack_" followed by a non-negative integer with no leading zeros.
			// "cardpack_12" matches, but "cardpack_03" does not, and in that case only RemoveAds
			// runs.
			Regex rx = new Regex(@"^cardpack_([1-9][0-9]*|0)$");
			if (rx.IsMatch(result.product.id))
			{
				// Substring(9) skips the 9 characters of "cardpack_", so "cardpack_12" gives 12.
				int	cardpackNameTESTVAL=int.Parse(result.product.id.Substring(9));
				CharacterBank.Instance.DoublePurchase(cardpackNameTESTVAL);
			}
		}
    }

	public string GetPriceAndCurrencyItem(string item)
    {
        UM_InAppProduct product = UM_InAppPurchaseManager.GetProductById(item);
        if(product != null)
        {
            return product.LocalizedPrice;
        }
        else
        {
            return defaultPriceAndCurrency;
        }
    }
 
    
	public string GetPriceAndCurrency(int characterClass)
	{
		UM_InAppProduct product=GetProduct(characterClass);
		if (product != null) {
			return product.LocalizedPrice;

		}
		// When the store has no product, this falls back to the serialized price list. For
		// example, localPrices[2] = "1.99" gives "1.99 $". Past the end of the list, the default
		// string is returned.
		if (localPrices.Length>characterClass) {
			return localPrices [characterClass] + " $";
		}
		return defaultPriceAndCurrency;
	}

	void Start()
	{

        timer = Time.realtimeSinceStartup;

        //A device only needs to restore purchases once, even if this is a nonconsumable. 
        //For instance, let's say you buy the ad removal from your Android device, and then
        //you try to restore purchases on your iPhone, and do so successfully.
        //Now you update the iPhone app, but don't back up the updated app to Itunes. 
        //Then you buy ad removal from your android device. Then you fire up iPhone and 
        //try to restore purchases: it won't restore, because your device assumes that 
        //the purchase has already been restored, and does not enable the in-app purchases 
        //(that way it won't interrupt the game when restoring purchases). 
        //Hence the use of this flag, just in case the experience is different between devices.
        purchasesRestored = PlayerPrefsX.GetBool(restoreStoreKey, false);
        // Connects only after the restore flag is loaded, because connecting can lead to the
        // purchase-check callback.
        Connect();

    }

    void Connect()
    {
        if (Persistence.PREMIUM)
        {
            return;
        }

        // The handler removes itself when it runs, so each connection result is handled once per
        // subscription.
        UM_InAppPurchaseManager.Client.OnServiceConnected +=  UM_IAPInitialized;
        UM_InAppPurchaseManager.Client.Connect();
    }
    private static bool checkPurchases = false;
    void UM_IAPInitialized(UM_BillingConnectionResult result)
	{
		UM_InAppPurchaseManager.Client.OnServiceConnected -=  UM_IAPInitialized;
		// This only has an effect if CheckPurchases was called before the connection finished.
		// Otherwise no owned card packs are scanned.
		if (checkPurchases) 
		{
			Regex rx = new Regex (@"^cardpack_([1-9][0-9]*|0)$");
			foreach (UM_InAppProduct product in UM_InAppPurchaseManager.InAppProducts) 
			{
				if (rx.IsMatch (product.id)) 
				{
					int cardpackName = int.Parse (product.id.Substring (9));
					if (UM_InAppPurchaseManager.Client.IsProductPurchased (product)) 
					{
						CharacterBank.Instance.DoublePurchase (cardpackName);
					}
				}
			}
		}
	}


    public static bool IsClassPurchased(int whichClass)
    {
        return UM_InAppPurchaseManager.Client.IsProductPurchased(GetPackId(whichClass));
    }

    /// <summary>
    /// If offline, this starts connecting but still goes ahead with the purchase in the same call.
    /// </summary>
    public static void RequestClassPurchase(int whichClass, Action<bool> callback)
	{
		if (isOnline == false)
		{
            Instance.Connect();
		}

        // This flag skips the store entirely and reports success at once.
        if(CHEATER.IAPOVERRIDE)
        {
            if (callback != null)
            {
                callback(true);
            }
            return;

        }

        // The delegate is declared first so the lambda can refer to itself and unsubscribe. That
        // way each request's listener handles exactly one purchase result.
        Action<UM_PurchaseResult> successCallback = null;
		successCallback = (UM_PurchaseResult result) =>
		{
			UM_InAppPurchaseManager.Client.OnPurchaseFinished -= successCallback;
			if (result.isSuccess)
			{
				IAPRemoveAds.RemoveAds ();
				if(callback != null ) 
				{
					AnalyticsManager.Instance.IAPEvent (result.product.CurrencyCode, (decimal)result.product.ActualPriceValue, "character_class_" + whichClass);
					callback (true);
				}
			} else 
			{
				// When the response code is 7, the class is granted through DoublePurchase, yet
				// the caller still receives false.
				if (result.ResponceCode == 7) 
				{
					CharacterBank.Instance.DoublePurchase (whichClass);
					callback (false);
				} else 
				{
					callback (false);
				}
			}
		};
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += successCallback;
		UM_InAppPurchaseManager.Client.Purchase(GetPackId(whichClass));
	}

    /// <summary>
    /// Follows the same one-shot listener pattern as RequestClassPurchase. A successful purchase of
    /// any item also removes ads.
    /// </summary>
    public static void RequestItemPurchase(string whichItem, Action<bool> callback)
	{
		if (isOnline == false)
		{
            Instance.Connect();
        }

        if (CHEATER.IAPOVERRIDE)
        {
            if (callback != null)
            {
                callback(true);
            }
            return;

        }


        Action<UM_PurchaseResult> successCallback = null;
		successCallback = (UM_PurchaseResult result) =>
		{
			UM_InAppPurchaseManager.Client.OnPurchaseFinished -= successCallback;
			if (result.isSuccess)
			{
				IAPRemoveAds.RemoveAds ();
				if(callback != null ) 
				{
					if (result.product.id.Contains ("remove_ads")) {
						AnalyticsManager.Instance.IAPEvent (result.product.CurrencyCode, (decimal)result.product.ActualPriceValue, "item_remove_ads");
					}
					if (result.product.id.Contains ("coinchinko_pack")) {
						AnalyticsManager.Instance.IAPEvent (result.product.CurrencyCode, (decimal)result.product.ActualPriceValue, "item_coindrop");
					}
					callback (true);
				}
			} else 
			{
				if (result.ResponceCode == 7) 
				{ 
					callback (false);
					Debug.Log ("IAP: already purchased, CONSUMABLES????");
				} else 
				{
					callback (false);
					Debug.Log ("IAP: Canceled purchase");
				}
			}
		};
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += successCallback;
		UM_InAppPurchaseManager.Client.Purchase(whichItem);
	}

    /// <summary>
    /// Builds the store id for a class. For example, 3 gives "cardpack_3".
    /// </summary>
    static string GetPackId(int whichClass)
    {
        return "cardpack_" + whichClass;
    }
	UM_InAppProduct GetProduct(int whichClass)
	{
		return UM_InAppPurchaseManager.GetProductById(GetPackId(whichClass));
	}


	/// <summary>
	/// Sets a static flag that UM_IAPInitialized reads the next time the billing service connects.
	/// </summary>
	public static void CheckPurchases()
	{
		checkPurchases = true;
	}

}
