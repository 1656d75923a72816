using UnityEngine;

/// <summary>
/// Scene holder of the prefabs the game spawns through the pools. Prop numbers the collectable
/// props; the number also indexes propsGameObjects and the propsHit statistic.
/// </summary>
public class PoolHelper : MonoBehaviour {

	private static PoolHelper _instance;
	public static PoolHelper Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(PoolHelper)) as PoolHelper;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Numbers the missions and unlocks rely on: coin 0, barricades 2, statues 3, trees 4, donuts 6,
	/// pongballs 12, ticket 26, presents 27, the letters of CHICKEN 29..35 (c, h, i, c2, k, e, n),
	/// monolith 36. The unnamed ones are props without a name in the code.
	/// </summary>
	public enum Prop {
		coin, people, barricades, statues, trees, prop5, donuts, prop7, prop8, prop9,
		prop10, prop11, pongballs, prop13, prop14, prop15, prop16, prop17, prop18, prop19,
		prop20, prop21, prop22, prop23, prop24, prop25, ticket, presents, prop28,
		chicken_c, chicken_h, chicken_i, chicken_c2, chicken_k, chicken_e, chicken_n,
		monolith
	};

	/// <summary>Indexed by Prop: [26] the ticket prop, [29] the chicken letter prop.</summary>
	public GameObject[] propsGameObjects;

	public GameObject resurrectFX;
	public GameObject playerSelectedParticles;
	public GameObject dropzoneBombExplosion;
	public GameObject coinFall;
	public GameObject coinFallWIFI;
	public GameObject ghostWave;
	public GameObject bigHopWave;
	public GameObject morePropsDebris;
	public GameObject propsDebris;
	public GameObject blood;
	public GameObject bones;

	public Transform bombExplosionPachinko;
	public Transform detailCard;
	public Transform newHighscoreIngame;
	public Transform newHighlight;
	public Transform coinWaveSingle;
	public Transform coinWaveTVOS;
	public Transform coinWave;
}
