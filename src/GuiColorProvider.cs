using UnityEngine;

/// <summary>
/// Scene holder of the colours the collection shows for what the player does not own.
/// </summary>
public class GuiColorProvider : MonoBehaviour {

	private static GuiColorProvider _instance;
	public static GuiColorProvider Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GuiColorProvider)) as GuiColorProvider;
			}
			return _instance;
		}
	}

	public Color unavailableCardsColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	public Color unavailableRoomColor = new Color(0.3f, 0.3f, 0.3f, 1f);
}
