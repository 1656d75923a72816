using UnityEngine;
using TMPro;

/// <summary>
/// One mission in one slot. MissionManager creates it by class name, calls the hooks and ticks
/// Update every frame. Progress is GetLocalValue minus the value captured at setup; one-run
/// missions capture it again at every round.
/// </summary>
public class MissionBase
{
	/// <summary>
	/// One row of the mission list (a child of MissionManager.layoutHolder).
	/// </summary>
	public class MissionPanel : MonoBehaviour
	{
		public Transform panelRoot;
		public TextMeshProUGUI missionText;
		public TextMeshProUGUI progressText;
		public TextMeshProUGUI xpText;
		public Transform gaugeBar;
		public GameObject gauge;
		public GameObject completePanel;
		public GameObject lockedPanel;
		public GameObject timerPanel;
		public TextMeshProUGUI timerCounter;
		public GUIButtonSkipMissionVideoAd skipButton;
	}

	public MissionPanel panel;
	public int saveSlotID;
	public int lockedOrder;

	// pool settings: unlocked slots needed, slots needed when the mission's own condition fails,
	// and the weight of the mission in the pool
	public int minMissions = 1;
	public int minMissionsIfLocked = 4;
	public int saturationFactor = 1;

	public int missionXP;
	public int propAmount;
	public int propID;
	public string propName;
	public int target;
	public string missionTranslationID;
	public string missionText;
	public bool oneRunMission;
	public bool noSkipButton;

	public int current;
	public int tempCurrent;
	public int missionStartValue;
	public bool isComplete;
	public bool rewarded;
	public bool initCheck;

	public MissionBase()
	{
	}

	public virtual void MissionPoolSettings()
	{
	}

	public virtual void MissionSettings()
	{
	}

	public virtual bool Conditions()
	{
		return MissionManager.Instance.maxUnlockedMissions >= minMissions;
	}

	public virtual int GetLocalValue()
	{
		return 0;
	}

	public virtual void ParseMissionText()
	{
		missionText = TranslationManager.GetUITranslation(missionTranslationID);
	}

	public int GetTarget()
	{
		if (target > 0)
			return target;
		return propAmount;
	}

	/// <summary>
	/// Hands the row's skip button this mission; the first check draws the row.
	/// </summary>
	public virtual void StartMission()
	{
		panel.skipButton.root = this;
		initCheck = true;
	}

	/// <summary>
	/// A new mission counts from the value it finds now.
	/// </summary>
	public virtual void SetUpMission()
	{
		missionStartValue = GetLocalValue();
		current = 0;
		isComplete = false;
		rewarded = false;
		RenderGauge();
	}

	/// <summary>
	/// A new run: one-run missions count again from here.
	/// </summary>
	public virtual void RoundRefresh()
	{
		if (oneRunMission && !isComplete)
		{
			missionStartValue = GetLocalValue();
			current = 0;
			initCheck = true;
		}
	}

	/// <summary>
	/// Ticked by MissionManager every frame, whether the row is visible or not.
	/// </summary>
	public virtual void Update()
	{
		CheckCollected();
	}

	public virtual void CheckCollected()
	{
		if (isComplete)
			return;

		tempCurrent = GetLocalValue() - missionStartValue;
		if (tempCurrent != current || initCheck)
		{
			initCheck = false;
			current = tempCurrent;
			RenderGauge();

			if (current >= GetTarget())
				MissionComplete();
		}
	}

	public void MissionComplete()
	{
		isComplete = true;
		RenderGauge();
		MissionManager.Instance.MissionCompleted();
		MissionSave();
		if (GUIMission_XP_Menu.Instance != null)
			GUIMission_XP_Menu.Instance.VisualSortMission();
	}

	/// <summary>
	/// Sort key: 0 when complete, else the percentage still to go. Timer and locked slots return
	/// higher constants so they sort last.
	/// </summary>
	public virtual int CompletionStatus()
	{
		if (isComplete)
			return 0;
		return 100 - Mathf.FloorToInt(100f * Mathf.Clamp01((float)current / GetTarget()));
	}

	/// <summary>
	/// Draws the mission's row: text, XP, gauge, progress and the skip button.
	/// </summary>
	public void RenderGauge()
	{
		ParseMissionText();
		panel.missionText.text = missionText;
		panel.xpText.text = missionXP + " " + TranslationManager.GetUITranslation("generic_xp");
		panel.gauge.SetActive(true);
		panel.lockedPanel.SetActive(false);
		panel.timerPanel.SetActive(false);
		panel.skipButton.gameObject.SetActive(!noSkipButton && !isComplete);
		panel.completePanel.SetActive(isComplete);

		float part = Mathf.Clamp01((float)current / GetTarget());
		panel.gaugeBar.localScale = new Vector3(part, 1f, 1f);
		panel.progressText.text = Mathf.Min(current, GetTarget()) + "/" + GetTarget();
	}

	public void SetLockedMissionText()
	{
		SetPlainText(true);
	}

	public void SetTimerMissionText()
	{
		SetPlainText(false);
	}

	/// <summary>
	/// A locked or timer row: the text alone, no gauge, XP or skip button.
	/// </summary>
	void SetPlainText(bool locked)
	{
		panel.missionText.text = missionText;
		panel.xpText.text = string.Empty;
		panel.progressText.text = string.Empty;
		panel.gauge.SetActive(false);
		panel.completePanel.SetActive(false);
		panel.timerPanel.SetActive(false);
		panel.lockedPanel.SetActive(locked);
		panel.skipButton.gameObject.SetActive(false);
	}

	public void SkipMission()
	{
		MissionManager.Instance.SkipMission(saveSlotID);
	}

	string SaveKey()
	{
		return "missions.slot" + saveSlotID + ".";
	}

	public virtual void MissionSave()
	{
		string k = SaveKey();
		PlayerPrefs.SetInt(k + "propID", propID);
		PlayerPrefs.SetString(k + "propName", propName == null ? string.Empty : propName);
		PlayerPrefs.SetInt(k + "propAmount", propAmount);
		PlayerPrefs.SetInt(k + "target", target);
		PlayerPrefs.SetInt(k + "xp", missionXP);
		PlayerPrefs.SetInt(k + "start", missionStartValue);
		PlayerPrefs.SetInt(k + "current", current);
		PlayerPrefs.SetInt(k + "complete", isComplete ? 1 : 0);
		PlayerPrefs.SetInt(k + "rewarded", rewarded ? 1 : 0);
	}

	/// <summary>
	/// Runs after MissionSettings, so fields that are drawn at random are overwritten with the
	/// saved draw.
	/// </summary>
	public virtual void LoadMission()
	{
		string k = SaveKey();
		propID = PlayerPrefs.GetInt(k + "propID", propID);
		propName = PlayerPrefs.GetString(k + "propName", propName);
		propAmount = PlayerPrefs.GetInt(k + "propAmount", propAmount);
		target = PlayerPrefs.GetInt(k + "target", target);
		missionXP = PlayerPrefs.GetInt(k + "xp", missionXP);
		missionStartValue = PlayerPrefs.GetInt(k + "start", 0);
		current = PlayerPrefs.GetInt(k + "current", 0);
		isComplete = PlayerPrefs.GetInt(k + "complete", 0) == 1;
		rewarded = PlayerPrefs.GetInt(k + "rewarded", 0) == 1;
		initCheck = true;
		RenderGauge();
	}
}
