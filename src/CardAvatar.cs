/*
 * Builds the 3D avatar for a card. myAVT, read as [class, index], picks a prefab from
 * MaterialProvider.AVATARGROUPLIST, which is instantiated as a child of this object.
 * RefreshMaterial then picks the unlocked or locked look from
 * CharacterClassData.Instance.AvailableAvatars. SetLayer puts this object and its children on
 * layer 5, marks them static, turns off shadows and swaps in shared card materials. Update
 * forwards blink updates to an EyeColor registered by the avatar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class CardAvatar : MonoBehaviour
{
	private void Unspawn()
	{
		if (this.avatar == null)
		{
			return;
		}
	}

	/// <summary>
	/// Materials follow the current main texture name: names containing "Atlas" get an atlas
	/// material, others get a palette one. Unlocked mode or ignoreLocks gives the colored variant.
	/// When locked, a class flagged darkUntilUnlocked that is still locked by condition gets black,
	/// and any other locked class gets greyscale. Renderers tagged eyes, or with no main texture,
	/// keep their material.
	/// </summary>
	private void SetLayer(int whichLayer, CardAvatar.MaterialMode matMode)
	{
		this.allChildren = GetComponentsInChildren<Transform>();
		foreach (Transform child in this.allChildren)
		{
			child.gameObject.layer = whichLayer;
			child.gameObject.isStatic = true;
			this.rend = child.GetComponent<Renderer>();
			if (this.rend)
			{
				this.rend.shadowCastingMode = ShadowCastingMode.Off;
				this.rend.receiveShadows = false;
				if (!(this.rend.tag == "eyes") && !(this.rend.material.mainTexture == null))
				{
					if (matMode == CardAvatar.MaterialMode.unlocked || this.ignoreLocks)
					{
						if (this.rend.material.mainTexture.name.Contains("Atlas"))
						{
							this.rend.material = MaterialProvider.Instance.cardMatAtlas;
						}
						else
						{
							this.rend.material = MaterialProvider.Instance.cardMatPalette;
						}
					}
					else if (this.rend.material.mainTexture.name.Contains("Atlas"))
					{
						if (CharacterClassData.characterClasses[this.myAVT[0]].darkUntilUnlocked && CharacterClassData.characterClasses[this.myAVT[0]].classCurrentlyLockedByCondition)
						{
							this.rend.material = MaterialProvider.Instance.cardMatAtlasBlack;
						}
						else
						{
							this.rend.material = MaterialProvider.Instance.cardMatAtlasGreyscale;
						}
					}
					else if (CharacterClassData.characterClasses[this.myAVT[0]].darkUntilUnlocked && CharacterClassData.characterClasses[this.myAVT[0]].classCurrentlyLockedByCondition)
					{
						this.rend.material = MaterialProvider.Instance.cardMatPaletteBlack;
					}
					else
					{
						this.rend.material = MaterialProvider.Instance.cardMatPaletteGreyscale;
					}
				}
			}
		}
	}

	public void RevealMaterial()
	{
		this.SetLayer(5, CardAvatar.MaterialMode.unlocked);
	}

	private void Awake()
	{
		this.startScale = transform.localScale;
	}

	private void DeleteUnspawnedAvatar()
	{
		// GetComponentsInChildren includes this transform itself, so it is skipped and only
		// descendants are destroyed.
		foreach (Transform child in transform.GetComponentsInChildren<Transform>())
		{
			if (child != transform)
			{
				Object.Destroy(child.gameObject);
			}
		}
	}

	public void RegisterEyes(EyeColor ec)
	{
		this.eyeColor = ec;
		ec.NextBlink();
	}

	private void Update()
	{
		if (this.eyeColor != null)
		{
			this.eyeColor.BlinkUpdate();
		}
	}

	public void RefreshMaterial()
	{
		// A count above zero at [class][index] counts as unlocked. Children then get RequestUpdate
		// with this card; locked cards instead send StopBlink.
		if (CharacterClassData.Instance.AvailableAvatars[this.myAVT[0]][this.myAVT[1]] > 0)
		{
			BroadcastMessage("RequestUpdate", this, SendMessageOptions.DontRequireReceiver);
			this.SetLayer(5, CardAvatar.MaterialMode.unlocked);
		}
		else
		{
			BroadcastMessage("StopBlink", SendMessageOptions.DontRequireReceiver);
			this.SetLayer(5, CardAvatar.MaterialMode.locked);
		}
	}

	public void SpawnAvatar()
	{
		this.SpawnAvatar(this.myAVT);
	}

	public void SpawnAvatar(int[] newAvt)
	{
		this.myAVT = newAvt;
		this.DeleteUnspawnedAvatar();
		this.group = MaterialProvider.AVATARGROUPLIST[this.myAVT[0]];
		this.spawnAvatar = this.group[this.myAVT[1]];
		this.avatar = Object.Instantiate<GameObject>(this.spawnAvatar, transform.position, transform.rotation);
		this.avatar.transform.parent = transform;
		this.avatar.transform.localPosition = Vector3.zero;
		this.avatar.transform.localEulerAngles = Vector3.zero;
		this.avatar.transform.localScale = new Vector3(1f, 1f, 1f);
		// A CardScaleOffset on the new avatar sets this holder's scale. Otherwise the scale is
		// reset to one, so an earlier avatar's offset does not carry over.
		if (this.avatar.GetComponent<CardScaleOffset>() != null)
		{
			transform.localScale = this.avatar.GetComponent<CardScaleOffset>().scaleOffset;
		}
		else
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
		}
		this.RefreshMaterial();
	}

	public int avatarSubNumber = -1;

	/// <summary>
	/// -2 is not a valid index, so myAVT must be assigned before SpawnAvatar() without arguments is
	/// called.
	/// </summary>
	public int[] myAVT = new int[]
	{
		-2,
		-2
	};

	private GameObject avatar;

	private int charaNum;

	private GameObject spawnAvatar;

	private List<GameObject> group;

	private int spawnedSubNumber;

	private Vector3 startScale;

	private Renderer rend;

	public static Shader standardShader;

	public static Shader greyscale;

	public bool ignoreLocks;

	private RandomSubCharacterSelection subCharacter;

	private Transform[] allChildren;

	private EyeColor eyeColor;

	public enum MaterialMode
	{
		locked,
		unlocked
	}
}
