using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Shows the card-reveal banner for a skills or music class. It stays hidden unless one of the
/// checks below activates it.
/// </summary>
public class SuperPowerMessage:MonoBehaviour
{

	public TextMeshProUGUI tm;
	public Image icon;
	public Image iconMusic;
	public Image ribbon;
	private RevealCard revealCard;
	CharacterClassDataSet myClassSet;
	int character,characterClass;
	public void TellCard(RevealCard myCard){
		revealCard = myCard;
		myClassSet = revealCard.myClassSet;
		characterClass = myClassSet.classId;
		character = myCard.avt[1];
		CheckPowerLevelUp();
	}

	public void CheckPowerLevelUp(){
		// The banner and both icons are hidden first so a reused banner never keeps the text or
		// icon from the previous card.
		gameObject.SetActive(false);
		iconMusic.gameObject.SetActive(false);
		icon.gameObject.SetActive(false);
		if(myClassSet.type == CharacterClassDataSet.CharacterClassType.skills){
			bool superPopup = false;
			//first class of this type..
			if(CharacterClassData.Instance.ReturnClassCount(characterClass)==1){
				tm.text = TranslationManager.GetUITranslation("cardReveal_new_superpower");
				superPopup = true;
			}
			//not the first class of type... just one character...
			if(CharacterClassData.Instance.ReturnClassCount(characterClass)>1 && CharacterClassData.Instance.ReturnClassCount(characterClass)<4 && myClassSet.currentAvailability[character]==1){
				tm.text = TranslationManager.GetUITranslation("cardReveal_superpower_increased");
				superPopup = true;
			}
			//not the first class of type... just one character... max level
			if(CharacterClassData.Instance.ReturnClassCount(characterClass)==4 && myClassSet.currentAvailability[character]==1){
				tm.text = TranslationManager.GetUITranslation("cardReveal_superpower_maxxed");
				superPopup = true;
			}

			if (superPopup){
				ribbon.color = ColorPalette.Instance.colorPalette[9];
				icon.gameObject.SetActive(true);
				gameObject.SetActive(true);
				SoundManager.Instance.BeatPlay("success_06");
			}
		}
		if(myClassSet.type == CharacterClassDataSet.CharacterClassType.music){
			// Only the first card of a music class unlocks a song. Later cards of that class show
			// nothing.
			if(CharacterClassData.Instance.ReturnClassCount(characterClass)==1){
				SoundManager.Instance.BeatPlay("sfx_sounds_fanfare3");
				gameObject.SetActive(true);
				ribbon.color = ColorPalette.Instance.colorPalette[11];
				iconMusic.gameObject.SetActive(true);
				tm.text = TranslationManager.GetUITranslation("cardReveal_song_unlocked");
				MusicManager.Instance.NewSongAddedCheck();
			}
		}
	}
}
