/*
 * Runs the enlarged card detail view as a singleton, found lazily in the scene. It spawns
 * CollectorsCardDetail cards from the "Assets" pool under cardPanelAttach and animates them with
 * DOTween. cardAvt holds the shown [class, character]. NextCard and PreviousCard step the
 * character through 0 to 3 and, on wrap, move to the neighbouring class in
 * PlaceCardSets.classOrder. TweenCards then slides the old card out and the new one in. All tweens
 * share the id "detailTween".
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class CardDetailMain : MonoBehaviour
{
	public static CardDetailMain Instance
	{
		get
		{
			if (CardDetailMain._instance == null)
			{
				CardDetailMain._instance = (Object.FindObjectOfType(typeof(CardDetailMain)) as CardDetailMain);
			}
			return CardDetailMain._instance;
		}
	}

	private void Awake()
	{
		this.cardPanelStartPos = this.cardPanel.localPosition;
		this.infoPanel.gameObject.SetActive(true);
	}

	public void CleanCards()
	{
		// Tweens are killed without completing first, so no pending OnComplete Despawn runs on a
		// card that is despawned here.
		DOTween.Kill("detailTween", false);
		this.allChildren = GetComponentsInChildren<CollectorsCardDetail>();
		foreach (CollectorsCardDetail collectorsCardDetail in this.allChildren)
		{
			this.detailCard = collectorsCardDetail.GetComponent<CollectorsCardDetail>();
			if (this.detailCard != null)
			{
				this.detailCard.Despawn();
			}
		}
	}

	public void DetailIn()
	{
		this.newCard = PoolManager.Pools["Assets"].Spawn(PoolHelper.Instance.detailCard).gameObject.GetComponent<CollectorsCardDetail>();
		this.newCard.transform.SetParent(this.cardPanelAttach.transform, false);
		this.newCard.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		// Full scale is set before UpdatePanel. The card is then shrunk to 0.1 and grows back to
		// 2.462303 over 0.35 seconds.
		this.newCard.transform.localScale = new Vector3(2.462303f, 2.462303f, 2.462303f);
		this.UpdatePanel();
		this.newCard.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		this.newCard.transform.localPosition = this.cardPanelAttach.localPosition;
		this.tween = this.newCard.transform.DOScale(2.462303f, 0.35f).SetEase(Ease.OutQuart).SetId("detailTween");
	}

	public void TweenCards(int Dir)
	{
		this.outCard = this.newCard;
		if (this.tween != null && this.tween.IsActive())
		{
			this.tween.Kill(false);
		}
		if (this.outCard != null)
		{
			// The outgoing card slides to Dir * localXOffset * 3; for example, Dir 1 and offset
			// 100 end at x 300. The Despawn delegate is bound now, while newCard still refers to
			// the outgoing card.
			this.tweenOut = this.outCard.transform.DOLocalMoveX(Dir * this.localXOffset * 3f, this.tweenTimeOut, false).SetEase(this.tweenEaseOut).OnComplete(new TweenCallback(this.newCard.Despawn)).SetId("detailTween");
		}
		this.newCard = PoolManager.Pools["Assets"].Spawn(PoolHelper.Instance.detailCard).gameObject.GetComponent<CollectorsCardDetail>();
		this.newCard.transform.SetParent(this.cardPanelAttach.transform, false);
		this.newCard.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		this.newCard.transform.localScale = new Vector3(2.462303f, 2.462303f, 2.462303f);
		this.UpdatePanel();
		// The incoming card starts on the opposite side, at -Dir * localXOffset * 3 from the
		// attach point, and moves to local x 0.
		this.newCard.transform.localPosition = this.cardPanelAttach.localPosition + new Vector3(-Dir * this.localXOffset * 3f, 0f, 0f);
		this.tween = this.newCard.transform.DOLocalMoveX(0f, this.tweenTime, false).SetEase(this.tweenEase).SetId("detailTween");
	}

	public void NextCard()
	{
		this.cardAvt[1]++;
		// Going past character 3 wraps to 0 and moves to the previous entry in classOrder,
		// wrapping from the first entry to the last. For example, with classOrder [4, 7, 2], class
		// 7 becomes 4.
		if (this.cardAvt[1] > 3)
		{
			this.cardAvt[1] = 0;
			this.currentClass = this.cardAvt[0];
			this.idx = PlaceCardSets.Instance.classOrder.IndexOf(this.currentClass);
			this.idx--;
			if (this.idx < 0)
			{
				this.cardAvt[0] = PlaceCardSets.Instance.classOrder[PlaceCardSets.Instance.classOrder.Count - 1];
			}
			else
			{
				this.cardAvt[0] = PlaceCardSets.Instance.classOrder[this.idx];
			}
			RectTransScaler.Instance.FindClassSetWithId(this.cardAvt[0]);
		}
		this.TweenCards(1);
	}

	public void PreviousCard()
	{
		this.cardAvt[1]--;
		// Going below 0 wraps to 3 and moves to the next class in classOrder, wrapping from the
		// last entry back to the first.
		if (this.cardAvt[1] < 0)
		{
			this.cardAvt[1] = 3;
			this.currentClass = this.cardAvt[0];
			this.idx = PlaceCardSets.Instance.classOrder.IndexOf(this.currentClass);
			this.idx++;
			if (this.idx >= PlaceCardSets.Instance.classOrder.Count)
			{
				this.cardAvt[0] = PlaceCardSets.Instance.classOrder[0];
			}
			else
			{
				this.cardAvt[0] = PlaceCardSets.Instance.classOrder[this.idx];
			}
		}
		RectTransScaler.Instance.FindClassSetWithId(this.cardAvt[0]);
		this.TweenCards(-1);
	}

	public void UpdatePanel()
	{
		BroadcastMessage("RefreshInfo", SendMessageOptions.DontRequireReceiver);
		// RefreshInfo is broadcast before the new card is initialised. Both read cardAvt, which
		// must already hold the target card.
		this.newCard.InitCard(new int[]
		{
			this.cardAvt[0],
			this.cardAvt[1]
		});
		this.newCard.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
	}

	public int[] cardAvt;

	private CollectorsCardDetail outCard;

	private CollectorsCardDetail newCard;

	public Transform cardPanel;

	public Transform cardPanelAttach;

	public Transform infoPanel;

	private Tween tween;

	private Tween tweenOut;

	public Ease tweenEase;

	public Ease tweenEaseOut;

	private Vector3 cardPanelStartPos;

	public float localXOffset;

	private bool cardFlip;

	public Transform button;

	private static CardDetailMain _instance;

	private CollectorsCardDetail[] allChildren;

	private CollectorsCardDetail detailCard;

	public float tweenTime = 0.5f;

	public float tweenTimeOut = 0.5f;

	private int currentClass;

	private int idx;
}
