using UnityEngine;
using System;

/// <summary>
/// Playable ad trials ("play an ad for coins"). No ad-trial service is available here: the feature
/// is never available, no ad is loaded, and a request fails.
/// </summary>
public class AdTrialManager : MonoBehaviour
{
	private static AdTrialManager _instance;
	public static AdTrialManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(AdTrialManager)) as AdTrialManager;
			}
			return _instance;
		}
	}

	public bool Available { get { return false; } }

	public bool IsAdAvailable { get { return false; } }

	public void RequestAd(Action onSuccess, Action onFailed)
	{
		onFailed();
	}
}
