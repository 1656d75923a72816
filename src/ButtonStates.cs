/*
 * Switches an Image between looks, where each state index picks a sprite from sprites and a color
 * from colors (0 white, 1 yellow-orange). A click either broadcasts GroupReceive with this id
 * through the group object, or flips a standalone toggle between 0 and 1. Either way it then sends
 * DoOnClick with myState to this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonStates : MonoBehaviour
{
	private void Awake()
	{
		this.img = GetComponent<Image>();
		if (this.toggle)
		{
			this.SetState(this.myState);
		}
	}

	public void SetState(int st)
	{
		this.myState = st;
		this.img.sprite = this.sprites[this.myState];
		this.img.color = this.colors[this.myState];
	}

	public void OnClick()
	{
		if (this.groupToggle)
		{
			this.group.BroadcastMessage("GroupReceive", this.id);
		}
		else if (this.toggle)
		{
			if (this.myState == 1)
			{
				this.SetState(0);
			}
			else
			{
				this.SetState(1);
			}
		}
		SendMessage("DoOnClick", this.myState, SendMessageOptions.DontRequireReceiver);
	}

	public void DoOnClick(int newState)
	{
	}

	public void GroupReceive(int senderID)
	{
		// Group rule: sender id 0 resets a member to 0. Otherwise only the member whose id matches
		// goes to 1, and the rest keep their state.
		if (senderID == 0)
		{
			this.SetState(0);
		}
		else if (this.id == senderID)
		{
			this.SetState(1);
		}
	}

	public void GroupReceive(CharacterClassDataSet mydataSet)
	{
		if (this.id == 0)
		{
			this.SetState(0);
		}
		else if (mydataSet.currentAvailability[this.id - 1] <= 0)
		{
			this.SetState(0);
		}
		else
		{
			this.SetState(1);
		}
	}

	public Sprite[] sprites;

	public int id;

	public int myState = 1;

	private Image img;

	public GameObject group;

	public bool groupToggle;

	public bool toggle;

	private Color[] colors = new Color[]
	{
		new Color(1f, 1f, 1f, 1f),
		new Color(1f, 0.8f, 0f, 1f)
	};
}
