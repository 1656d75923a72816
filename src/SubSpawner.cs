using UnityEngine;
using PathologicalGames;

/// <summary>
/// One prop slot of a wave, added by the prop itself (ObjectsClass.InitPooling). Each time the wave
/// starts, the slot puts its own prop back in place, or, when mySpawnObject was swapped for another
/// prefab (a chicken letter, a ticket), hides it and spawns that prefab from the "Assets" pool in
/// its place. People in the slot get a random avatar.
/// </summary>
public class SubSpawner : MonoBehaviour {

	public Transform mySpawnObject;
	public ObjectsClass myObject;
	public People myPeople;
	public MaterialProvider.AVATARGROUPS peopleAvatarGroupMode;
	public int peopleSubNumber;
	public float chanceOfAppearance = 1f;

	private Transform spawned;
	private Vector3 startPosition;
	private Quaternion startRotation;
	private Vector3 startScale;

	public void RegisterObject(ObjectsClass obj) {
		myObject = obj;
		mySpawnObject = obj.transform;
		startPosition = obj.transform.localPosition;
		startRotation = obj.transform.localRotation;
		startScale = obj.transform.localScale;
	}

	public void RegisterPeople(People peeps) {
		myPeople = peeps;
	}

	public void Spawn() {
		Despawn();
		if(mySpawnObject == myObject.transform) {
			bool show = GRND.Range(0f, 1f) <= chanceOfAppearance;
			myObject.gameObject.SetActive(show);
			if(!show) return;
			myObject.OnSpawned();
			if(myPeople != null) {
				peopleAvatarGroupMode = (MaterialProvider.AVATARGROUPS)GRND.Range(0, MaterialProvider.AVATARGROUPLIST.Length);
				peopleSubNumber = GRND.Range(0, Mathf.Max(1, MaterialProvider.AVATARGROUPLIST[(int)peopleAvatarGroupMode].Count));
				myPeople.SpawnAvatarChange(this);
			}
		} else {
			myObject.gameObject.SetActive(false);
			spawned = PoolManager.Pools["Assets"].Spawn(mySpawnObject);
			PoolConflictHelper.AddSpawn(spawned);
			Place(spawned);
			// The swap lasts one wave.
			mySpawnObject = myObject.transform;
		}
	}

	/// <summary>
	/// Takes the slot's prop back, also after a hit threw it out of the wave, and returns a swapped
	/// prefab to its pool.
	/// </summary>
	public void Despawn() {
		Place(myObject.transform);
		if(spawned != null && PoolManager.Pools["Assets"].IsSpawned(spawned)) PoolManager.Pools["Assets"].Despawn(spawned);
		spawned = null;
	}

	void Place(Transform t) {
		t.SetParent(transform, false);
		t.localPosition = startPosition;
		t.localRotation = startRotation;
		t.localScale = startScale;
	}
}
