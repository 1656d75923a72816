/*
 * Only stores an assigned object reference; the class defines no methods.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HideIfPremium : MonoBehaviour{
	public GameObject GameObjectToHide;
}
