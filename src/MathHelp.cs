using UnityEngine;

public static class MathHelp {

	/// <summary>
	/// Maps value linearly from the range from1..to1 onto from2..to2, unclamped.
	/// </summary>
	public static float Remap(float value, float from1, float to1, float from2, float to2)
	{
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}

	/// <summary>
	/// -1 or 1, each half the time.
	/// </summary>
	public static float RandomDirection()
	{
		return Random.Range(0, 2) == 0 ? -1f : 1f;
	}
}
