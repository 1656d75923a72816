// Stand-in for TextMesh Pro (TMPro): text components that hold their text, colour and alignment.
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions { Left }

	public class TMP_Text : MaskableGraphic
	{
		public string text = "";
		public TextAlignmentOptions alignment;
	}

	// The UI (canvas) text.
	public class TextMeshProUGUI : TMP_Text { }

	// The 3D (world space) text.
	public class TextMeshPro : TMP_Text { }
}
