/*
 * Only the default clouds are hidden, and enabling this component does nothing.
 */
using UnityEngine;

public class EnviroXmas : MonoBehaviour
{
	private void OnEnable()
	{
	}

	public void StartWeatherFX()
	{
		EnvironmentManager.Instance.defaultClouds.SetActive(false);
	}
}
