using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the transforms handed out by the pools, one entry each, so that a spawn still in use can
/// be told apart from one the pool gave out again. Destroyed entries drop out at the next add.
/// </summary>
public static class PoolConflictHelper {

	public static List<Transform> spawns = new List<Transform>();

	public static void AddSpawn(Transform spawn)
	{
		spawns.RemoveAll(s => s == null);
		if(spawn != null && !spawns.Contains(spawn))
		{
			spawns.Add(spawn);
		}
	}
}
