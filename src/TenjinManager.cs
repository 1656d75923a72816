/*
 * Keeps one instance: the first Awake claims the static slot and later copies destroy their
 * GameObject; the start, unpause and purchase hooks have empty bodies.
 */
using UnityEngine;

public class TenjinManager : MonoBehaviour
{
	[SerializeField]
	private string API_KEY = string.Empty;

	private static TenjinManager _instance;

	public static TenjinManager Instance 
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		if(_instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			_instance = this;
		}
	}

	void Start ()
	{
    }
	
	void OnApplicationPause(bool pause) 
	{
		if(!pause) 
		{
		}
	}

	public void CompletedPurchase(string productID, string currencyCode, int quantity, double unitPrice)
	{
	}
}
