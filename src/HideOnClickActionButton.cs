/*
 * Hides this object through IHideable whenever the action button is clicked while IVisibleState
 * reports it visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HideOnClickActionButton : MonoBehaviour
{
	private IHideable iHideable;
	private IVisibleState iVisibleState;

	void Awake ()
	{
		iHideable = GetComponent<IHideable>();
		iVisibleState = GetComponent<IVisibleState>();
	}

	void Start ()
	{
		// The handler is added only if InputEventManager exists when Start runs.
		if (Singleton<InputEventManager>.Exists)
		{
			Singleton<InputEventManager>.Instance.OnClickActionButton += OnActionButtonClick;
		}
	}
	
	void OnEnable ()
	{
	}
	
	void Update ()
	{		
	}
	
	void OnDisable ()
	{
	}

	void OnActionButtonClick ()
	{
		if (iVisibleState.IsVisible)
		{
			iHideable.Hide();
		}
	}
}
