/*
 * Shows the ribbons on a collection card for class avt[0]. These are a "new" ribbon, a flag ribbon
 * with the class icon, and either a skill-level ribbon or an environment ribbon, tinted with the
 * class ribbon color. InitRibbon stores the card, hides every ribbon and calls RefreshRibbon.
 * RefreshRibbon can also be called on its own and decides visibility from class type, the number
 * of unlocked characters and the class lock.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CardRibbons : MonoBehaviour
{
	public void InitRibbon(int[] newAvt, bool showNewRibbon)
	{
		this.showNewLabel = showNewRibbon;
		this.avt = newAvt;
		this.characterClass = this.avt[0];
		this.cardColor = CharacterClassData.characterClasses[this.avt[0]].cardColor;
		this.ribbonColor = ColorHelper.ReturnRibbonColor(this.cardColor);
		this.charClass = CharacterClassData.characterClasses[this.avt[0]];
		float hue;
		float saturation;
		float value;
		// enviroRibbonColor keeps the ribbon hue but forces saturation 0.8 and value 0.15, giving
		// a dark tint of the same hue.
		Color.RGBToHSV(this.ribbonColor, out hue, out saturation, out value);
		saturation = 0.8f;
		value = 0.15f;
		this.enviroRibbonColor = Color.HSVToRGB(hue, saturation, value);
		this.newRibbon.SetActive(false);
		this.enviroRibbon.SetActive(false);
		this.flagRibbon.SetActive(false);
		this.skillRibbon.SetActive(false);
		this.RefreshRibbon();
	}

	public void RefreshRibbon()
	{
		// The new ribbon needs both the class in newClassesThisSession and showNewLabel from the
		// last InitRibbon call.
		if (CharacterBank.Instance.newClassesThisSession.Contains(this.characterClass) && this.showNewLabel)
		{
			this.newRibbon.SetActive(true);
		}
		else
		{
			this.newRibbon.SetActive(false);
		}
		this.numOfCharsInClass = CharacterClassData.Instance.ReturnClassCount(this.characterClass);
		if (CharacterClassData.characterClasses[this.characterClass].type == CharacterClassDataSet.CharacterClassType.skills)
		{
			this.enviroRibbon.SetActive(false);
			// Skills classes with at least one unlocked character show the flag and skill ribbons
			// with the count, so 3 unlocked shows "3". With none, only the flag shows, unless the
			// class is locked by condition.
			if (this.numOfCharsInClass > 0)
			{
				this.skillRibbon.SetActive(true);
				this.flagRibbon.SetActive(true);
				this.skillText.text = TranslationManager.GetRandomUITranslation("card_ribbon_skillLevel");
				this.skillImage.color = this.ribbonColor;
				this.skillNr.text = this.numOfCharsInClass.ToString();
				this.flagImage.color = this.ribbonColor;
				this.flagIcon.sprite = MaterialProvider.Instance.classIcons[this.characterClass];
				return;
			}
			else if (CharacterClassData.characterClasses[this.characterClass].classCurrentlyLockedByCondition)
			{
				this.flagRibbon.SetActive(false);
				this.skillRibbon.SetActive(false);
				return;
			}
			this.flagRibbon.SetActive(true);
			this.flagImage.color = this.ribbonColor;
			this.flagIcon.sprite = MaterialProvider.Instance.classIcons[this.characterClass];
			this.skillRibbon.SetActive(false);
			return;
		}
		// Classes of a type other than skills, enviro or music return here with their ribbons left
		// as they were.
		if (CharacterClassData.characterClasses[this.characterClass].type != CharacterClassDataSet.CharacterClassType.enviro && CharacterClassData.characterClasses[this.characterClass].type != CharacterClassDataSet.CharacterClassType.music)
		{
			return;
		}
		if (this.numOfCharsInClass > 0)
		{
			this.skillRibbon.SetActive(false);
			this.flagRibbon.SetActive(true);
			this.enviroRibbon.SetActive(true);
			// Music classes reuse the skill-level text on the environment ribbon, while enviro
			// classes get the bonus-scene text.
			if (CharacterClassData.characterClasses[this.characterClass].type == CharacterClassDataSet.CharacterClassType.music)
			{
				this.enviroText.text = TranslationManager.GetRandomUITranslation("card_ribbon_skillLevel");
			}
			else
			{
				this.enviroText.text = TranslationManager.GetRandomUITranslation("card_ribbon_bonusScene");
			}
			this.enviroImage.color = this.ribbonColor;
			this.flagImage.color = this.ribbonColor;
			this.flagIcon.sprite = MaterialProvider.Instance.classIcons[this.characterClass];
			return;
		}
		this.skillRibbon.SetActive(false);
		this.enviroRibbon.SetActive(false);
		if (CharacterClassData.characterClasses[this.characterClass].classCurrentlyLockedByCondition)
		{
			this.flagRibbon.SetActive(false);
			return;
		}
		this.flagRibbon.SetActive(true);
		this.flagImage.color = this.ribbonColor;
		this.flagIcon.sprite = MaterialProvider.Instance.classIcons[this.characterClass];
	}

	public GameObject flagRibbon;

	public Image flagImage;

	public Image flagIcon;

	public GameObject skillRibbon;

	public Image skillImage;

	public TextMeshProUGUI skillText;

	public TextMeshProUGUI skillNr;

	public GameObject enviroRibbon;

	public GameObject newRibbon;

	public Image enviroImage;

	public TextMeshProUGUI enviroText;

	private CharacterClassDataSet charClass;

	private Color ribbonColor;

	private Color enviroRibbonColor;

	private Color cardColor;

	private int characterClass;

	private int numOfCharsInClass;

	private bool showNewLabel;

	public int[] avt = new int[]
	{
		1,
		1
	};
}
