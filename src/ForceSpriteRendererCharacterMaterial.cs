/*
 * Replaces the sprite renderer's material with the chosen one each time this component is enabled.
 */
using UnityEngine;

public class ForceSpriteRendererCharacterMaterial : MonoBehaviour
{
	public SpriteRenderer rend;

	public Material forceMaterial;

	private void OnEnable()
	{
		rend.material = forceMaterial;
	}
}
