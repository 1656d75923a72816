// Stand-in for Unity UI (UnityEngine.UI, Canvas): components hold their values; a Button calls its onClick listeners when the host presses it.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		Color graphicColor = Color.white;
		public virtual Color color { get { return graphicColor; } set { graphicColor = value; } }
		public bool raycastTarget = true;
		public virtual Material material { get; set; }
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic { public Sprite sprite; }

	public class Text : MaskableGraphic { }

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class ScrollRect : UIBehaviour
	{
		// 1 = top, 0 = bottom; the content starts at the top.
		public float verticalNormalizedPosition = 1f;
	}
}
