/*
 * Hides the city, roads, props, hole, church props and default clouds on the shared
 * EnvironmentManager, switching on only the stripes object.
 */
using UnityEngine;

public class EnviroNewYears : MonoBehaviour
{
	public void StartWeatherFX()
	{
		EnvironmentManager.Instance.city.SetActive(false);
		EnvironmentManager.Instance.roads.SetActive(false);
		EnvironmentManager.Instance.leftSideProps.SetActive(false);
		EnvironmentManager.Instance.hellHole.SetActive(false);
		EnvironmentManager.Instance.churchProps.SetActive(false);
		EnvironmentManager.Instance.stripes.SetActive(true);
		EnvironmentManager.Instance.defaultClouds.SetActive(false);
	}
}
