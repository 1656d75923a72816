/*
 * Holds an inspector-assigned array of sprite renderers and nothing else.
 */
using UnityEngine;

public class GlitchFieldSpriteLane : MonoBehaviour 
{
	#region Attributes (30) 

	public SpriteRenderer[] laneSprites;

    #endregion Attributes
}
