// Stand-in for PoolManager (PathologicalGames): named pools that reuse despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		// A pool is made when first asked for, and again after a scene load destroyed it.
		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				if (!pools.TryGetValue(poolName, out pool) || pool == null)
				{
					pool = new GameObject(poolName).AddComponent<SpawnPool>();
					pool.poolName = poolName;
					pools[poolName] = pool;
				}
				return pool;
			}
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		readonly List<Transform> spawned = new List<Transform>();
		readonly List<Transform> despawned = new List<Transform>();
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform); }

		// An instance of the prefab, active, under the pool, at the prefab's position and rotation.
		public Transform Spawn(Transform prefab)
		{
			despawned.RemoveAll(t => t == null);
			Transform inst = despawned.Find(t => prefabOf[t] == prefab);
			if (inst != null)
			{
				despawned.Remove(inst);
				inst.SetParent(transform, true);
				inst.position = prefab.position;
				inst.rotation = prefab.rotation;
			}
			else
			{
				inst = ((GameObject)Object.Instantiate(prefab.gameObject, prefab.position, prefab.rotation)).transform;
				inst.SetParent(transform, true);
				prefabOf[inst] = prefab;
			}
			inst.gameObject.SetActive(true);
			spawned.Add(inst);
			inst.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform inst)
		{
			if (!spawned.Remove(inst)) return;
			inst.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			inst.gameObject.SetActive(false);
			despawned.Add(inst);
		}

		public bool IsSpawned(Transform inst) { return spawned.Contains(inst); }
	}
}
