using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The look of a player: the avatar prefab of its character from MaterialProvider.AVATARGROUPLIST,
/// with blinking eyes. After the collection changed it rescans its class: a character no longer
/// owned is swapped for a random owned character of the same class.
/// </summary>
public class RandomPlayerAvatar : MonoBehaviour {

	public int[] avt = new int[] { -1, -1 };

	private GameObject avatar;
	private EyeColor eyeColor;

	public void SpawnAvatar(int[] newAvt) {
		avt = newAvt;
		if(avatar != null) Destroy(avatar);
		avatar = null;
		eyeColor = null;
		if(avt[0] < 0 || avt[0] >= MaterialProvider.AVATARGROUPLIST.Length) return;
		List<GameObject> group = MaterialProvider.AVATARGROUPLIST[avt[0]];
		if(avt[1] < 0 || avt[1] >= group.Count) return;
		avatar = Instantiate(group[avt[1]], transform.position, transform.rotation);
		avatar.transform.parent = transform;
		avatar.BroadcastMessage("RequestUpdate", this, SendMessageOptions.DontRequireReceiver);
	}

	public void RegisterEyes(EyeColor ec) {
		eyeColor = ec;
		ec.NextBlink();
	}

	void Update() {
		if(eyeColor != null) eyeColor.BlinkUpdate();
	}

	public void ScanAvailableClassDudes() {
		if(avt[0] < 0 || CharacterClassData.Instance.AvailableAvatars[avt[0]][avt[1]] > 0) return;
		List<int[]> owned = CharacterClassData.Instance.AllUserAvatars.FindAll(a => a[0] == avt[0]);
		if(owned.Count == 0) return;
		int[] pick = owned[Random.Range(0, owned.Count)];
		GetComponentInParent<PlayerIdentifier>().avt = new int[] { pick[0], pick[1] };
		SpawnAvatar(new int[] { pick[0], pick[1] });
	}
}
