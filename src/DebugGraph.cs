using UnityEngine;

/// <summary>
/// Debug plot: each call adds one point (x, value) in the given colour to the named graph, and the
/// console prints it as one line per point.
/// </summary>
public static class DebugGraph {

	public static void MultiLog(string graphName, Color color, float value, int x)
	{
		Debug.Log("graph " + graphName + " #" + ColorHelper.ColorToHex(color) + " x=" + x + " y=" + value);
	}
}
