using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The HUD's action button. A press charges the current ninja's skill and the release fires it,
/// through InputEventManager; while the current ninja stands in the zone of a lever that is still
/// off, the press pulls the lever instead; the lever symbol shows on the button and the lever's
/// outline lights up.
/// </summary>
public class ActionButtonManager : Singleton<ActionButtonManager>, IPointerDownHandler, IPointerUpHandler
{
	public GameObject leverSymbol;

	[SerializeField][ShowOnly]
	private bool frozen;

	private IDoorActivator leverInReach;
	private IHideable leverOutline;
	private PointerEventData eventData;

	/// <summary>
	/// A frozen button takes no presses; a release still goes through, so a skill charged before
	/// the freeze is not left charging.
	/// </summary>
	public bool Frozen
	{
		set { frozen = value; }
	}

	/// <summary>
	/// The pointer pressing the button for a skill, null while nobody does.
	/// </summary>
	public PointerEventData EventData
	{
		get { return eventData; }
	}

	void Awake()
	{
		CacheSingleton(this);

		if (leverSymbol != null)
		{
			leverSymbol.SetActive(false);
		}
	}

	/// <summary>
	/// Looks up the lever the current ninja can pull and shows the lever symbol and that lever's
	/// outline while there is one.
	/// </summary>
	public void CheckLeverAction()
	{
		leverInReach = null;

		IDoorActivatorZoneable zoneable = Singleton<MinionManager>.Instance.currentMinion.GetComponent<IDoorActivatorZoneable>();
		if (zoneable != null)
		{
			IDoorActivator iDoorActivator = zoneable.DoorActivator;
			if (iDoorActivator != null && iDoorActivator.ActivatorType == DoorActivatorType.Lever && !iDoorActivator.Enabled)
			{
				leverInReach = iDoorActivator;
			}
		}

		if (leverSymbol != null)
		{
			leverSymbol.SetActive(leverInReach != null);
		}

		IHideable outline = leverInReach != null ? leverInReach.Go.GetComponent<IHideable>() : null;
		if (outline != leverOutline)
		{
			if (leverOutline != null)
			{
				leverOutline.Hide();
			}
			if (outline != null)
			{
				outline.Show();
			}
			leverOutline = outline;
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (frozen)
		{
			return;
		}

		// The current ninja may have changed since its zone was last entered or left.
		CheckLeverAction();

		if (leverInReach != null)
		{
			leverInReach.Enabled = true;
			CheckLeverAction();
			return;
		}

		this.eventData = eventData;
		Singleton<InputEventManager>.Instance.OnPointerDownActionButton();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		Singleton<InputEventManager>.Instance.OnPointerUpActionButton();
		this.eventData = null;
	}
}
