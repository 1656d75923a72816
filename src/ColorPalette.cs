/*
 * Holds thirteen default colours, white at index 0 to dark grey at 12, which scene values may
 * replace; Instance finds the component on first use, and an index outside the array throws.
 */
using UnityEngine;

/// <summary>
/// Scene holder of the game's UI colours, read by index.
/// </summary>
public class ColorPalette : MonoBehaviour {

	private static ColorPalette _instance;
	public static ColorPalette Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(ColorPalette)) as ColorPalette;
			}
			return _instance;
		}
	}

	public Color[] colorPalette = new Color[] {
		Color.white, Color.black, Color.red, new Color(1f, 0.5f, 0f, 1f), Color.yellow,
		Color.green, new Color(0f, 1f, 1f, 1f), Color.blue, new Color(0.6f, 0.2f, 0.8f, 1f), new Color(1f, 0.4f, 0.7f, 1f),
		Color.grey, new Color(1f, 0.75f, 0f, 1f), new Color(0.25f, 0.25f, 0.25f, 1f)
	};
}
