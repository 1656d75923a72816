using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Turns a face-down reveal card (on the same object as its RevealCard) and tells its screen. A
/// tap on a coin card buys that card and turns it; set, no-duplicate and award cards are turned by
/// ForceReveal. The cards not chosen are set to the remove state and can no longer be turned.
/// </summary>
public class RevealControl : MonoBehaviour
{
	public float turnTime = 0.4f;
	public bool revealed;
	public bool removed;

	private bool turning;
	private RevealCard card;

	private RevealCard Card
	{
		get
		{
			if (card == null)
			{
				card = GetComponent<RevealCard>();
			}
			return card;
		}
	}

	/// <summary>
	/// Without enough coins only the not-enough-coins panel opens and the card stays face down.
	/// </summary>
	public void RevealClick()
	{
		if (removed || turning || revealed)
		{
			return;
		}
		if (!CoinBank.Instance.BuyCardForCoinsPossible())
		{
			GuiOverlayWindowManager.Instance.ForceShowPanel(GuiOverlayWindowManager.Panel.notEnoughCoins);
			return;
		}
		CoinBank.Instance.BuyCardForCoins();
		CharacterBank.Instance.UnlockCharacter(new ObscuredInt[] { Card.avt[0], Card.avt[1] });
		OptionsManager.anyCoinCardRevealed = true;
		// The scene's cards are the prefab roots; this card is their child "RevealCard".
		GUISingleRevealScene.Instance.CardSelected(transform.parent.gameObject);
		StartCoroutine(Turn());
	}

	/// <summary>
	/// A character shown here that the player does not own yet is unlocked with the reveal.
	/// </summary>
	public void ForceReveal()
	{
		if (turning || revealed)
		{
			return;
		}
		if (CharacterClassData.characterClasses[Card.avt[0]].currentAvailability[Card.avt[1]] == 0)
		{
			CharacterBank.Instance.UnlockCharacter(new ObscuredInt[] { Card.avt[0], Card.avt[1] });
		}
		StartCoroutine(Turn());
	}

	public void SetRemoveState()
	{
		removed = true;
	}

	/// <summary>
	/// Half a turn around y over turnTime, then the card and its screen are told.
	/// </summary>
	IEnumerator Turn()
	{
		turning = true;
		Vector3 start = transform.localEulerAngles;
		float t = 0;
		while (t < turnTime)
		{
			t += Time.deltaTime;
			transform.localEulerAngles = start + new Vector3(0, 180f * Mathf.Min(t / turnTime, 1f), 0);
			yield return null;
		}
		turning = false;
		revealed = true;
		Card.RevealDone();
		Card.HideFakePriceButton();
		TurnDone();
	}

	void TurnDone()
	{
		switch (Card.cardType)
		{
			case RevealCard.CardType.coins:
			case RevealCard.CardType.firstCard:
				GUISingleRevealScene.Instance.OnRealTurnDone();
				GUISingleRevealScene.Instance.OnDoneTurn();
				break;
			case RevealCard.CardType.set:
				GUIRevealFullSet.Instance.OnDoneTurn();
				// The set's cards are dealt from index 3 down to 0, so index 0 turns last.
				if (Card.avt[1] == 0)
				{
					GUIRevealFullSet.Instance.CardRevealEnd();
				}
				break;
			default:
				GUIRevealSceneNoDouble.Instance.OnRealTurnDone();
				GUIRevealSceneNoDouble.Instance.CardRevealEnd();
				break;
		}
	}
}
