/*
 * Fills the detail view's info panel for the card in CardDetailMain.Instance.cardAvt when
 * RefreshInfo is broadcast. It tints the ribbon and panels from the class card color, shows the
 * unlocked count out of 4, and shows the lock condition and lottery hint. ParseInfos then builds
 * rich text from class-based translation keys, and SuperPowerHint fills the hint line. A lookup
 * that returns an empty string, or in places its own key, is treated as missing.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CardDetail_Info : MonoBehaviour
{
	public void RefreshInfo()
	{
		this.classLockedRoot.SetActive(false);
		this.cardClass = CardDetailMain.Instance.cardAvt[0];
		this.character = CardDetailMain.Instance.cardAvt[1];
		this.cardSet = CharacterClassData.characterClasses[this.cardClass];
		this.numOfCharsInClass = CharacterClassData.Instance.ReturnClassCount(this.cardClass);
		this.tUnlock.text = string.Concat(new object[]
		{
			this.numOfCharsInClass,
			"/4 ",
			TranslationManager.GetUITranslation("generic_unlocked")
		});
		this.ribbonColor = ColorHelper.ReturnRibbonColor(this.cardSet.cardColor);
		this.ribbonImage.color = ColorHelper.ReturnRibbonColor(this.cardSet.cardColor);
		this.panelImage.color = ColorHelper.ReturnPanelColor(this.cardSet.cardColor, 0.55f);
		this.subPanelImage.color = ColorHelper.ReturnPanelColor(this.cardSet.cardColor, 0.7f);
		this.tUnlock.color = this.ribbonImage.color;
		this.tClass.text = this.cardSet.className;
		if (this.cardSet.classCurrentlyLockedByCondition)
		{
			this.classLockedRoot.SetActive(true);
			this.lockConditonText = this.cardSet.lockCondition;
			// An empty lockCondition is filled from the class{classId}_condition translation. It
			// is stored back on the shared class data, so later refreshes reuse it.
			if (this.lockConditonText == string.Empty)
			{
				this.cardSet.lockCondition = TranslationManager.GetCharacterTranslation("class" + this.cardSet.classId + "_condition");
			}
			this.classLockCondition.text = this.cardSet.lockCondition;
		}
		// DORestart is sent to this object only when the class differs from the last one shown, so
		// stepping within a class does not replay it.
		if (this.lastClass != this.cardClass)
		{
			SendMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
		}
		this.lastClass = this.cardClass;
		this.lotteryHint.SetActive(false);
		if (this.cardSet.notInRandom)
		{
			this.lotteryHint.SetActive(true);
		}
		this.ParseInfos();
	}

	private void ParseInfos()
	{
		this.tInfo.text = string.Empty;
		// hexy opens a color tag in the class ribbon color. Replacer must run after hexy and whity
		// are set, because it stores their current values for ReplaceParameters.
		this.hexy = "<color=#" + ColorHelper.ColorToHex(ColorHelper.ReturnRibbonColor(this.cardSet.cardColor)) + ">";
		this.whity = "<color=#FFFFFF>";
		this.Replacer();
		// regularInfo stays true only when the class is not locked and the character has no
		// individual target and no forced individual info. Each of those branches clears it.
		this.regularInfo = true;
		if (this.cardSet.classCurrentlyLockedByCondition)
		{
			this.regularInfo = false;
			this.txt = TranslationManager.GetCharacterTranslation("class" + this.cardClass + "_info_locked");
			this.tInfo.text = "<color=#FFFFFF>" + this.txt;
		}
		if (this.cardSet.individualConditionTargets[this.character] > 0 || this.cardSet.forceIndividualInfo)
		{
			this.regularInfo = false;
			// The locked text is used when the individual target condition fails or the
			// character's availability is 0 or less. Text is appended, so a class-locked message
			// written above stays in front.
			if (!CharacterClassData.Instance.CheckIndividualTargetCondition(CardDetailMain.Instance.cardAvt) || this.cardSet.currentAvailability[this.character] <= 0)
			{
				this.individualInfo = TranslationManager.GetCharacterTranslation("class" + this.cardClass + "_info_locked");
				this.individualInfo = this.ReplaceParameters(this.individualInfo);
				if (this.individualInfo != string.Empty)
				{
					this.tInfo.text = string.Concat(new string[]
					{
						this.tInfo.text,
						this.hexy,
						this.individualInfo,
						"<br><br>"
					});
				}
			}
			else
			{
				this.individualInfo = TranslationManager.GetCharacterTranslation("class" + this.cardClass + "_info");
				this.individualInfo = this.ReplaceParameters(this.individualInfo);
				if (this.individualInfo != string.Empty)
				{
					this.tInfo.text = string.Concat(new string[]
					{
						this.tInfo.text,
						this.hexy,
						this.individualInfo,
						"<br><br>"
					});
				}
			}
			this.personalInfo = TranslationManager.GetCharacterTranslation(string.Concat(new object[]
			{
				"class",
				this.cardClass,
				"_char",
				this.character,
				"_info"
			}));
			// A result equal to the key itself means no translation exists, and a red placeholder
			// is appended instead.
			if (this.personalInfo != "class" + this.cardClass + "_char" + this.character + "_info" && this.personalInfo != string.Empty)
			{
				this.personalInfo = this.ReplaceParameters(this.personalInfo);
				this.tInfo.text = this.tInfo.text + this.whity + this.personalInfo;
			}
			else
			{
				this.tInfo.text += "<color=#FF0000>nothing here at all";
			}
		}
		if (this.regularInfo)
		{
			this.txt = TranslationManager.GetCharacterTranslation("class" + this.cardClass + "_info");
			this.tInfo.text = this.hexy + this.txt;
			if (this.cardSet.type == CharacterClassDataSet.CharacterClassType.skills)
			{
				this.chargedIcon.sprite = this.chargedSprite;
				this.hint = TranslationManager.GetCharacterTranslation("class" + this.cardClass + "_info_superpower");
				if (this.hint != "class" + this.cardClass + "_info_superpower" && this.hint != string.Empty)
				{
					this.tInfo.text = this.tInfo.text + "<br><br><color=#FFFFFF>" + this.hint;
				}
				else
				{
					this.tInfo.text += "<br><br><color=#FF0000>SUPERPOWER MISSING";
				}
			}
			else
			{
				this.chargedIcon.sprite = this.characterSprite;
			}
		}
		this.SuperPowerHint();
	}

	private void SuperPowerHint()
	{
		// A class-specific superpower hint is used only for unlocked skills classes showing
		// regular info, falling back to a generic hint. Music classes get the generic music hint,
		// and anything else clears the line.
		if (this.cardSet.type == CharacterClassDataSet.CharacterClassType.skills && !this.cardSet.classCurrentlyLockedByCondition && this.regularInfo)
		{
			this.hint = TranslationManager.GetCharacterTranslation("class" + this.cardClass + "_info_superpower_hint");
			if (this.hint != string.Empty && this.hint != "class" + this.cardClass + "_info_superpower_hint")
			{
				this.tHint.text = this.hint;
				return;
			}
			this.tHint.text = TranslationManager.GetCharacterTranslation("class_info_generic_superpower_hint");
			return;
		}
		else
		{
			if (this.cardSet.type == CharacterClassDataSet.CharacterClassType.music)
			{
				this.hint = TranslationManager.GetCharacterTranslation("class_info_generic_music_hint");
				this.tHint.text = this.hint;
				return;
			}
			this.tHint.text = string.Empty;
			return;
		}
	}

	private void Replacer()
	{
		this.parameters = new Dictionary<string, string>();
		this.parameters.Add("#CARDCOLORS#", this.hexy);
		this.parameters.Add("#WHITE#", this.whity);
	}

	/// <summary>
	/// Requires Replacer to have built the dictionary. For example, "#WHITE#Hi" becomes
	/// "&lt;color=#FFFFFF&gt;Hi".
	/// </summary>
	public string ReplaceParameters(string text)
	{
		foreach (KeyValuePair<string, string> keyValuePair in this.parameters)
		{
			if (text.Contains(keyValuePair.Key))
			{
				text = text.Replace(keyValuePair.Key, keyValuePair.Value);
			}
		}
		return text;
	}

	public TextMeshProUGUI tUnlock;

	public TextMeshProUGUI tInfo;

	public TextMeshProUGUI tClass;

	public TextMeshProUGUI tHint;

	public Image ribbonImage;

	public Image panelImage;

	public Image subPanelImage;

	public Image chargedIcon;

	public Sprite chargedSprite;

	public Sprite characterSprite;

	private int lastClass = -1;

	private Color ribbonColor;

	private CharacterClassDataSet cardSet;

	private int cardClass;

	private int character;

	private string txt;

	private int numOfCharsInClass;

	public GameObject lotteryHint;

	public GameObject classLockedRoot;

	public TextMeshProUGUI classLockCondition;

	private string individualInfo;

	private string lockConditonText;

	private bool regularInfo;

	private string hexy;

	private string whity;

	private string hint;

	private string personalInfo;

	private Dictionary<string, string> parameters;
}
