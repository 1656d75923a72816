using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While enabled, the graphic on this object blinks between its own colour and flickrColor.
/// Disabling restores its colour.
/// </summary>
public class UGUI_ImageColorFlickr : MonoBehaviour
{
	public Color flickrColor = Color.white;
	public float interval = 0.1f;

	Graphic graphic;
	Color baseColor;
	float timer;
	bool flick;

	void OnEnable()
	{
		graphic = GetComponent<Graphic>();
		baseColor = graphic.color;
		timer = 0f;
		flick = false;
	}

	void Update()
	{
		timer += Time.unscaledDeltaTime;
		if(timer >= interval)
		{
			timer = 0f;
			flick = !flick;
			graphic.color = flick ? flickrColor : baseColor;
		}
	}

	void OnDisable()
	{
		graphic.color = baseColor;
	}
}
