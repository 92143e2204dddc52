/*
 * Sets the Image's alpha to zero in Awake while keeping its color.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideImageAtAwake : MonoBehaviour 
{
	void Awake () 
	{
		// Awake runs even on a disabled component, so this check makes disabling it skip the
		// hiding.
		if (!enabled) return;

		Image uiImage = GetComponent<Image>();
		if (uiImage)
		{
			Color tempColor = uiImage.color;
			tempColor.a = 0;
			uiImage.color = tempColor;
		}
	}
}
