/*
 * Reports whether the device model contains "sony", ignoring letter case.
 */
using UnityEngine;

public static class SonyHelp 
{
	public static bool IsSonyDevice() 
	{
		return SystemInfo.deviceModel.ToLower ().IndexOf ("sony") >= 0;
	}
}
