using UnityEngine;
using TMPro;

/// <summary>
/// Announces each new wave number during play for a moment, with the unlock status beside it
/// (AnnounceUnlock under this object). blockWaveAnnounce keeps it quiet.
/// </summary>
public class GuiWaveAnnounce : MonoBehaviour
{
	public static bool blockWaveAnnounce;

	public GameObject announce;
	public TextMeshProUGUI waveText;
	public float showTime = 1.5f;

	int lastWave = -1;
	float hideTimer;

	void Update()
	{
		if(Control.Instance == null || Control.Instance.mode != Control.State.gameplay)
		{
			lastWave = -1;
			if(announce.activeSelf)
			{
				Hide();
			}
			return;
		}

		if(Control.wave != lastWave)
		{
			lastWave = Control.wave;
			if(!blockWaveAnnounce && Control.Instance.waveAnnounce)
			{
				waveText.text = Control.wave.ToString();
				announce.SetActive(true);
				BroadcastMessage("UpdateAnnounce", SendMessageOptions.DontRequireReceiver);
				hideTimer = showTime;
			}
		}

		if(hideTimer > 0f)
		{
			hideTimer -= Time.unscaledDeltaTime;
			if(hideTimer <= 0f)
			{
				Hide();
			}
		}
	}

	void Hide()
	{
		hideTimer = 0f;
		BroadcastMessage("Clear", SendMessageOptions.DontRequireReceiver);
		announce.SetActive(false);
	}
}
