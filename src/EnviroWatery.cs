/*
 * Hides the city, roads, props, hole and stripes on the shared EnvironmentManager while making
 * sure the default clouds are shown.
 */
using UnityEngine;

public class EnviroWatery : MonoBehaviour
{
	public void StartWeatherFX()
	{
		EnvironmentManager.Instance.city.SetActive(false);
		EnvironmentManager.Instance.roads.SetActive(false);
		EnvironmentManager.Instance.leftSideProps.SetActive(false);
		EnvironmentManager.Instance.hellHole.SetActive(false);
		EnvironmentManager.Instance.churchProps.SetActive(false);
		EnvironmentManager.Instance.stripes.SetActive(false);
		// Unlike the other setups in these files, this also turns off the ground physics object.
		EnvironmentManager.Instance.groundPhysics.SetActive(false);
		EnvironmentManager.Instance.defaultClouds.SetActive(true);
	}
}
