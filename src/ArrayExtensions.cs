using UnityEngine;

public static class ArrayExtensions {

	/// <summary>A random element of the array.</summary>
	public static T GetRandom<T>(this T[] array)
	{
		return array[Random.Range(0, array.Length)];
	}
}
