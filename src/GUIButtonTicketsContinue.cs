/*
 * Shows the ticket cost of a continue, enables the button only while the ticket balance covers it,
 * and on click or submit pays and continues.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class GUIButtonTicketsContinue : MonoBehaviour, ISubmitHandler, IPointerClickHandler
{
	public TextMeshProUGUI tm;
	private bool canContinue;


	void Awake()
	{
		tm.text = GameSettings.COINSBANK_CONTINUECOSTTICKETS + "<sprite=3>";
	}

	void OnEnable()
	{
		canContinue = false;
		if(CoinBank.COINCHINKOTICKETS >= GameSettings.COINSBANK_CONTINUECOSTTICKETS)
		{
			canContinue = true;			
		}
		this.GetComponent<Button>().interactable = canContinue;
	}

	public void DoClick()
	{
		// The flag, set on enable, guards these handlers, which run even when the Button is not
		// interactable.
		if(!canContinue)
		{
			return;
		}
		CoinBank.Instance.BuyContinueTickets();
		Control.Instance.DoContinue();		
	}

	public virtual void OnSubmit(BaseEventData eventData)
	{
		DoClick();
	}

	public virtual void OnPointerClick(PointerEventData eventData)
	{
		DoClick();
	}

}
