using UnityEngine;

/// <summary>
/// The look of a person in a wave (on its "dudeInner" child): an avatar prefab of group
/// AvatarGroupMode, number avatarSubNumber, from MaterialProvider.AVATARGROUPLIST. The person is
/// told which avatar it shows, so a hit is counted for that character.
/// </summary>
public class RandomAvatarViz : MonoBehaviour {

	public MaterialProvider.AVATARGROUPS AvatarGroupMode;
	public int avatarSubNumber = -1;

	private People myPeople;
	private GameObject avatar;

	public void InitPoolingRegister() {
		myPeople = GetComponentInParent<People>();
		myPeople.RegisterAvatarScript(this);
	}

	public void ChangeAvatar() {
		AvatarDespawn();
		var group = MaterialProvider.AVATARGROUPLIST[(int)AvatarGroupMode];
		if(avatarSubNumber >= 0 && avatarSubNumber < group.Count) {
			avatar = Instantiate(group[avatarSubNumber], transform.position, transform.rotation);
			avatar.transform.parent = transform;
		}
		if(myPeople == null) myPeople = GetComponentInParent<People>();
		myPeople.ReceiveType(AvatarGroupMode);
		myPeople.ReceiveNumber(avatarSubNumber);
		myPeople.RegisterAvatarScript(this);
	}

	public void AvatarDespawn() {
		if(avatar != null) Destroy(avatar);
		avatar = null;
	}
}
