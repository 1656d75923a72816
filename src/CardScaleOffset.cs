/*
 * Scale that CardAvatar.SpawnAvatar copies onto the card holder when this component is on the
 * spawned avatar.
 */
using UnityEngine;

public class CardScaleOffset : MonoBehaviour
{
	public Vector3 scaleOffset = new Vector3(1f, 1f, 1f);
}
