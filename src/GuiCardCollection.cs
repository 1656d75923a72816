using UnityEngine;
using System.Collections.Generic;
using TMPro;

/// <summary>
/// The card collection screen. The first visit builds the rooms (PlaceCardSets), later visits
/// refresh them. A card opens the detail panel; rooms passing the centre comment on one of their
/// owned cards through the collection bubble, one bubble at a time.
/// </summary>
public class GuiCardCollection : MonoBehaviour
{
	private static GuiCardCollection _instance;
	public static GuiCardCollection Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GuiCardCollection)) as GuiCardCollection;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The card the collection opens on next time, set from a reveal screen.
	/// </summary>
	private static int[] cardToShow;

	public Transform hider;
	public GameObject collectionBubble;
	public TextMeshProUGUI collectionBubbleText;
	public GameObject detailHint;
	public GameObject detailPanel;
	/// <summary>
	/// Seconds a bubble stays; no other room comments meanwhile.
	/// </summary>
	public float bubbleTime = 3f;

	private float bubbleTimer;

	public bool internetAvailable
	{
		get
		{
			return Persistence.internetReachable;
		}
	}

	public static void SetCardToShow(int[] avt)
	{
		cardToShow = new int[] { avt[0], avt[1] };
	}

	public void TransitionCallback(string action)
	{
		switch (action)
		{
			case "transitionMidIn":
				ActivateGui();
				break;
			case "transitionMidOut":
				detailPanel.SetActive(false);
				break;
		}
	}

	private void ActivateGui()
	{
		ScenesManager.activeGUI = gameObject;
		detailPanel.SetActive(false);
		collectionBubble.SetActive(false);
		bubbleTimer = 0;

		if (!PlaceCardSets.Instance.cardsPlaced)
		{
			PlaceCardSets.Instance.Init();
		}
		else
		{
			PlaceCardSets.Instance.LoadGameRefresh();
		}
		CollectionWaitController.Instance.SetWait(false);

		if (cardToShow != null)
		{
			RectTransScaler.Instance.FindClassSetWithId(cardToShow[0]);
			ShowDetailPanel(cardToShow);
			cardToShow = null;
		}
		else
		{
			OverlayOptionsManager.OpenCollection();
		}
	}

	public void ShowDetailPanel(int[] avt)
	{
		detailPanel.SetActive(true);
		CardDetailMain.Instance.cardAvt = new int[] { avt[0], avt[1] };
		CardDetailMain.Instance.CleanCards();
		CardDetailMain.Instance.DetailIn();
	}

	public void RefreshActiveOnly()
	{
		foreach (CardSet cardSet in PlaceCardSets.cardSetList)
		{
			if (cardSet.gameObject.activeInHierarchy)
			{
				cardSet.RefreshAllCards();
			}
		}
	}

	/// <summary>
	/// Picks an owned card of the class and writes its comment into the bubble. Returns the card's
	/// index, or -1 while a bubble is showing, when no card is owned or there is no comment.
	/// </summary>
	public int SetBubbleComment(int classId)
	{
		if (bubbleTimer > 0)
		{
			return -1;
		}
		CharacterClassDataSet classSet = CharacterClassData.characterClasses[classId];
		List<int> owned = new List<int>();
		for (int i = 0; i < classSet.NumOfCharacterInClass; i++)
		{
			if (classSet.currentAvailability[i] > 0)
			{
				owned.Add(i);
			}
		}
		if (owned.Count == 0)
		{
			return -1;
		}
		int card = owned[Random.Range(0, owned.Count)];
		string comment = RevealBubbleComments.CreateBubbleText(new int[] { classId, card });
		if (comment == string.Empty)
		{
			return -1;
		}
		collectionBubbleText.text = comment;
		return card;
	}

	public void BubbleTimer()
	{
		bubbleTimer = bubbleTime;
	}

	void Update()
	{
		if (bubbleTimer > 0)
		{
			bubbleTimer -= Time.deltaTime;
			if (bubbleTimer <= 0)
			{
				collectionBubble.SetActive(false);
			}
		}
	}
}
