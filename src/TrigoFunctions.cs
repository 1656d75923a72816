using UnityEngine;

public static class TrigoFunctions{
	
	/// <summary>
	/// Color is a struct, so it is copied, changed and written back as a whole.
	/// </summary>
	public static void SetAlpha(this Material material, float value)
	{
		Color color = material.color;
		color.a = value;
		material.color = color;
	}
	/// <summary>
	/// Returns degrees in (-180, 180]; for example, (0, 1) gives 90.
	/// </summary>
	public static float PointToAngle(Vector2 tPoint){
		return Mathf.Atan2(tPoint.y, tPoint.x) * 180f / Mathf.PI;
	}
	
	/// <summary>
	/// Takes degrees, as PointToAngle gives them; Mathf.Cos and Mathf.Sin take radians.
	/// </summary>
	public static Vector2 AngleToNormal(float tAngle){
		return new Vector2( Mathf.Cos(tAngle * Mathf.Deg2Rad), Mathf.Sin(tAngle * Mathf.Deg2Rad));
	}
}
