using UnityEngine;

/// <summary>
/// Shows a tutorial element when a ninja walks into this trigger. With showOnlyOnce the element
/// that hides it (HideOnMoveJoystick) also switches this collider off, so it is not shown again.
/// </summary>
public class TutorialCollider : MonoBehaviour
{
	public GameObject tutorialElement;

	public bool showOnlyOnce;

	private IHideable iHideable;
	private IVisibleState iVisibleState;

	private void Awake()
	{
		iHideable = tutorialElement.GetComponent<IHideable>();
		iVisibleState = tutorialElement.GetComponent<IVisibleState>();
	}

	private void OnTriggerEnter(Collider other)
	{
		// Triggers still arrive while the component is off, so the flag is checked here.
		if (!enabled)
			return;

		if (other.GetComponent<IIdentificable>() == null)
			return;

		if (iVisibleState == null || !iVisibleState.IsVisible)
			iHideable.Show();
	}
}
