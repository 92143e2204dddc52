/*
 * At Start, switches off the Canvas and, where present, its CanvasScaler and GraphicRaycaster, so
 * the canvas is neither drawn nor hit by raycasts; RequireComponent ensures the Canvas exists.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]	
public class HideCanvasAtStart : MonoBehaviour 
{	
	Canvas canvas;
	CanvasScaler canvasScaler;
	GraphicRaycaster graphicRaycaster;

	void Awake ()
	{
		canvas = GetComponent<Canvas>();
		canvasScaler = GetComponent<CanvasScaler>();
		graphicRaycaster = GetComponent<GraphicRaycaster>();
	}

	void Start () 
	{
		canvas.enabled = false;
		if (canvasScaler)
		{
			canvasScaler.enabled = false;
		}
		if (graphicRaycaster)
		{
			graphicRaycaster.enabled = false;
		}
	}
}
