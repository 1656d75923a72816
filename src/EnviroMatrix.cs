/*
 * Switches the environment to a bare state by deactivating the city, roads, props, hell hole,
 * clouds and stripes on the shared environment manager.
 */
using UnityEngine;

public class EnviroMatrix: MonoBehaviour {
	
	public void StartWeatherFX() {
		EnvironmentManager.Instance.city.SetActive(false);
		EnvironmentManager.Instance.roads.SetActive(false);
		EnvironmentManager.Instance.leftSideProps.SetActive(false);
		EnvironmentManager.Instance.hellHole.SetActive(false);
		EnvironmentManager.Instance.churchProps.SetActive(false);
		EnvironmentManager.Instance.defaultClouds.SetActive(false);
		EnvironmentManager.Instance.stripes.SetActive(false);
	}
}
