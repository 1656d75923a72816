/*
 * Turns the scene into a moon setting. It hides the city, roads, props, hole, stripes and default
 * clouds, dims the ambient light to grey and changes world gravity. It then restarts the particles
 * and queues a player comment.
 */
using UnityEngine;

public class EnviroMoon : MonoBehaviour
{
	public ParticleSystem particles;

	public void StartWeatherFX()
	{
		EnvironmentManager.Instance.city.SetActive(false);
		EnvironmentManager.Instance.roads.SetActive(false);
		EnvironmentManager.Instance.leftSideProps.SetActive(false);
		EnvironmentManager.Instance.hellHole.SetActive(false);
		EnvironmentManager.Instance.churchProps.SetActive(false);
		EnvironmentManager.Instance.stripes.SetActive(false);
		EnvironmentManager.Instance.defaultClouds.SetActive(false);
		RenderSettings.ambientLight = new Color(0.375f, 0.375f, 0.375f, 1f);
		Physics.gravity = new Vector3(0f, -45f, 0f);
		// Stopping first makes the effect replay from its start even when it is already playing.
		particles.Stop();
		particles.Play();
		// Requires a NewUpdateTimer on this object, which calls MakeComment half a second later.
		GetComponent<NewUpdateTimer>().SetNextFunction("MakeComment", 0.5f);
	}

	public void MakeComment()
	{
		InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation("environment_comment_moon"), 2f);
	}
}
