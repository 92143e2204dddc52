/*
 * At Start, makes the CanvasGroup invisible and ignored by input, and calls FadeOut on any
 * FadeAlphaCanvasGroup so its target is 0 and its canvas is turned off when that fade ends.
 */
using UnityEngine;

public class HideCanvasGroupAtStart : MonoBehaviour 
{
	CanvasGroup canvasGroup;
	FadeAlphaCanvasGroup fadeAlphaCanvasGroup;

	void Awake ()
	{
		canvasGroup = GetComponent<CanvasGroup>();
		fadeAlphaCanvasGroup = GetComponent<FadeAlphaCanvasGroup>();
	}

	void Start () 
	{
		canvasGroup.alpha = 0.0f;
		canvasGroup.blocksRaycasts = false;
		canvasGroup.interactable = false;
		if (fadeAlphaCanvasGroup)
		{
			fadeAlphaCanvasGroup.FadeOut();
		}
	}
}
