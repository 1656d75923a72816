using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene holder of the shared materials, sprites and prefabs. AVATARGROUPS names the character
/// classes; its int value is the class id, and AVATARGROUPLIST[class id] holds that class's avatar
/// prefabs, one per character.
/// </summary>
public class MaterialProvider : MonoBehaviour {

	private static MaterialProvider _instance;
	public static MaterialProvider Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(MaterialProvider)) as MaterialProvider;
			}
			return _instance;
		}
	}

	public enum AVATARGROUPS {
		CHICKENS, FARMERS, WORKERS, KIDS, GRANNIES, COPS, DOCTORS, CHEFS, PUNKS, ATHLETES,
		PIRATES, KNIGHTS, CLOWNS, HIPSTERS, TOURISTS, ALIENS, SCIENTISTS, ROBOTS, BANKERS, ZOMBIES,
		ANGELS, MUSICIANS, DJS, ELVES, SNOWMEN, NINJAS, DIVERS, ASTRONAUTS, GLITCHES, BOSSES,
		PARTYPEOPLE, POSTMEN, RETROS, APES
	};

	public static List<GameObject>[] AVATARGROUPLIST = NewGroupList();

	static List<GameObject>[] NewGroupList()
	{
		List<GameObject>[] list = new List<GameObject>[System.Enum.GetValues(typeof(AVATARGROUPS)).Length];
		for(int i = 0; i < list.Length; i++)
		{
			list[i] = new List<GameObject>();
		}
		return list;
	}

	public Material cardMatAtlas;
	public Material cardMatPalette;
	public Material cardMatAtlasBlack;
	public Material cardMatAtlasGreyscale;
	public Material cardMatPaletteBlack;
	public Material cardMatPaletteGreyscale;
	public Material fuseFlickr;
	public Material GUISnow;

	public PhysicMaterial rubberMaterial;
	public PhysicMaterial iceMaterial;

	public Sprite[] classIcons;
	public Sprite[] wallDecals;
	public Sprite[] specialWallDecals;
	/// <summary>Charge level sprites 0..3.</summary>
	public Sprite[] levels;

	public GameObject newRibbonPrefab;
	public GameObject tutorialCoins;
}
