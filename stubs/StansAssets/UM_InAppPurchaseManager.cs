// Stand-in for Stan's Assets Ultimate Mobile billing (UM_InAppPurchaseManager): connects with nothing owned, every purchase answers unpaid unless a test's own TestGrant made it succeed.
using System;
using System.Collections.Generic;

public class UM_InAppPurchaseManager
{
	public static UM_InAppPurchaseManager Client = new UM_InAppPurchaseManager();

	static List<UM_InAppProduct> products = new List<UM_InAppProduct>();
	static List<string> grants = new List<string>();
	List<string> owned = new List<string>();

	public bool IsConnected;
	public event Action<UM_BillingConnectionResult> OnServiceConnected;
	public event Action<UM_PurchaseResult> OnPurchaseFinished;

	// Test hook only: the next Purchase(id) of this product succeeds. Nothing in the game calls it.
	public static void TestGrant(string id)
	{
		grants.Add(id);
	}

	// Products exist for the ids the game asks for: "cardpack_<class>", "remove_ads", "coinchinko_pack".
	public static UM_InAppProduct GetProductById(string id)
	{
		foreach (UM_InAppProduct p in products)
		{
			if (p.id == id) return p;
		}
		if (!id.StartsWith("cardpack_") && id != "remove_ads" && id != "coinchinko_pack") return null;
		UM_InAppProduct product = new UM_InAppProduct { id = id };
		products.Add(product);
		return product;
	}

	public static List<UM_InAppProduct> InAppProducts { get { return products; } }

	public void Connect()
	{
		IsConnected = true;
		if (OnServiceConnected != null) OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true });
	}

	// The store's purchase dialog answers at the next frame, after the caller has finished its click.
	public void Purchase(string id)
	{
		UM_PurchaseResult result = new UM_PurchaseResult { product = GetProductById(id), ResponceCode = 1 };
		if (grants.Remove(id))
		{
			result.isSuccess = true;
			result.ResponceCode = 0;
			owned.Add(id);
		}
		UnityEngine.Debug.Log("Store: " + id + (result.isSuccess ? " bought" : " not bought (unpaid)"));
		new UnityEngine.GameObject("(store purchase dialog)").AddComponent<Dialog>().answer = () => { if (OnPurchaseFinished != null) OnPurchaseFinished(result); };
	}

	class Dialog : UnityEngine.MonoBehaviour
	{
		public Action answer;

		void Update()
		{
			answer();
			Destroy(gameObject);
		}
	}

	public bool IsProductPurchased(UM_InAppProduct product)
	{
		return IsProductPurchased(product.id);
	}

	public bool IsProductPurchased(string id)
	{
		return owned.Contains(id);
	}
}
