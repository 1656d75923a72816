/*
 * Shows a hand marker beside an options button while it has controller or keyboard focus, and
 * forwards submit presses to the button's click. On touch devices every handler returns early and
 * the hand stays hidden. Update hides the hand when focus moves away without a deselect event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OptionsButtonSelectedFocus : MonoBehaviour, ISelectHandler, IDeselectHandler, ISubmitHandler
{
	public GuiButtonOptions guiButton;
	private Selectable selectable;
	public GameObject hand;
	
	private bool selected = true;
	
	void Awake()
	{		
		hand.SetActive(false);
		
		if(Control.TOUCHDEVICE)
		{
			return;
		}
		selectable = GetComponent<Selectable>();
	}
	
	#region ISubmitHandler implementation
	public virtual void OnSubmit (BaseEventData eventData)
	{
		if(Control.TOUCHDEVICE)
		{
			return;
		}
		guiButton.ButtonClick();
	}
	#endregion
	
	#region ISelectHandler implementation
	public virtual void OnSelect (BaseEventData eventData)
	{
		if(Control.TOUCHDEVICE)
		{
			return;
		}
		selected = true;
		hand.SetActive(true);
	}
	#endregion

	#region IDeselectHandler implementation
	public virtual void OnDeselect (BaseEventData eventData)
	{	
		if(Control.TOUCHDEVICE)
		{
			return;
		}
		selected = false;
		hand.SetActive(false);
	}
	#endregion
	
	void Update()
	{
		if(!selected)
		{
			return ;	
		}
		
		// Catches focus changes that skip OnDeselect by comparing with the event system's current
		// selection.
		if(CurrentSelectable.eventSystem.currentSelectedGameObject != gameObject)
		{				
			selected = false;
			hand.SetActive(false);
		}
	}
}
