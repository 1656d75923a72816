/*
 * Switches one particle effect's emission on or off through a singleton found in the scene.
 * Switching it on also fires an immediate burst of 500 particles, so the effect shows at once
 * instead of waiting for the normal emission rate.
 */
using UnityEngine;
using PathologicalGames;


public class CartParticles: MonoBehaviour
{
	
	private ParticleSystem parts;
	
	private static CartParticles _instance;
	public static CartParticles Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(CartParticles)) as CartParticles;
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		parts = GetComponent<ParticleSystem>();
	}
	
	public void SetParticles(bool mode)
	{
		parts.enableEmission = mode;
		if(mode)
		{
			parts.Emit(500);
		}
	}
}
