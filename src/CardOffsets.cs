/*
 * On RefreshCard, sets or restores the horizontal offsets of the parent RectTransform. Awake
 * stores the original offsets. If the card's mother class is not fully unlocked in PresentsBank
 * and Persistence.PREMIUM is false, the originals are restored. Otherwise, including cards without
 * a mother, both x offsets become 0.
 */
using UnityEngine;

public class CardOffsets : MonoBehaviour
{
	private void Awake()
	{
		this.rectTrans = transform.parent.GetComponent<RectTransform>();
		this.storeOffsetMin = this.rectTrans.offsetMin;
		this.storeOffsetMax = this.rectTrans.offsetMax;
		this.myCard = GetComponent<CollectorsCard>();
	}

	public void RefreshCard()
	{
		this.doOffset = true;
		if (this.myCard.mother != null && !PresentsBank.Instance.FullClassUnlocked(this.myCard.mother.characterClass))
		{
			this.doOffset = false;
		}
		if (Persistence.PREMIUM)
		{
			this.doOffset = true;
		}
		if (this.doOffset)
		{
			// offsetMin and offsetMax are value-type properties, so each is copied, edited and
			// written back.
			this.tmp = this.rectTrans.offsetMax;
			this.tmp.x = 0f;
			this.rectTrans.offsetMax = this.tmp;
			this.tmp = this.rectTrans.offsetMin;
			this.tmp.x = 0f;
			this.rectTrans.offsetMin = this.tmp;
			return;
		}
		this.rectTrans.offsetMin = this.storeOffsetMin;
		this.rectTrans.offsetMax = this.storeOffsetMax;
	}

	private RectTransform rectTrans;

	private CollectorsCard myCard;

	private RectTransform newRectTrans;

	private Vector2 storeOffsetMin;

	private Vector2 storeOffsetMax;

	private Vector2 tmp;

	private bool doOffset;
}
