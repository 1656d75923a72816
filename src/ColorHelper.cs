using UnityEngine;

/// <summary>
/// Tints derived from a class card colour.
/// </summary>
public static class ColorHelper {

	/// <summary>A darker, opaque shade of the card colour for ribbons.</summary>
	public static Color ReturnRibbonColor(Color c)
	{
		return new Color(c.r * 0.75f, c.g * 0.75f, c.b * 0.75f, 1f);
	}

	/// <summary>The card colour darkened by the given amount (0 = as is, 1 = black).</summary>
	public static Color ReturnPanelColor(Color c, float darken)
	{
		float f = 1f - darken;
		return new Color(c.r * f, c.g * f, c.b * f, 1f);
	}

	/// <summary>The card colour half way to white.</summary>
	public static Color ReturnBrightColor(Color c)
	{
		return new Color((c.r + 1f) * 0.5f, (c.g + 1f) * 0.5f, (c.b + 1f) * 0.5f, 1f);
	}

	/// <summary>"RRGGBB" without '#'.</summary>
	public static string ColorToHex(Color c)
	{
		return Hex(c.r) + Hex(c.g) + Hex(c.b);
	}

	static string Hex(float v)
	{
		return Mathf.RoundToInt(Mathf.Clamp01(v) * 255f).ToString("X2");
	}
}
