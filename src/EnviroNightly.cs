/*
 * Applies the ambient colour set on this component and hides the default clouds.
 */
using UnityEngine;

public class EnviroNightly : MonoBehaviour
{
	public Color ambient;

	public void StartWeatherFX()
	{
		RenderSettings.ambientLight = ambient;
		EnvironmentManager.Instance.defaultClouds.SetActive(false);
	}
}
