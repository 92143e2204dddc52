using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A ninja's head on the wheel. DragManager moves it: while dragged from its enable area it follows
/// the pointer, and otherwise it glides (in real time) to its spot on the wheel or to the container
/// slot it was attached to. A head waiting in a container can itself be dragged back onto its spot,
/// which brings its container's group back to the wheel.
/// </summary>
public class LogicHeadUI2 : MonoBehaviour, IIdentificableUI, IPositionableUI, IWheelUI, IContainerUI, IDragableUI, IHideable, IOverrideableHideable, IVisibleState, ISimpleScalableUI, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public int id;
	public int position;
	public HaloUI haloUI;

	[Header("Look")]
	public Color selectedColor = Color.white;
	public Color deselectedColor = new Color(0.6f, 0.6f, 0.6f, 1f);
	public float scaledDownSize = 0.75f;

	[Header("Movement")]
	/// <summary>
	/// Pixels a second the head glides to its spot or slot.
	/// </summary>
	public float tweenSpeed = 3000f;
	/// <summary>
	/// How near its wheel spot a head dragged out of a container must be let go to rejoin.
	/// </summary>
	public float joinDistance = 120f;

	private Transform tf;
	private Image image;
	private Vector3 wheelPosition;
	private Vector3 targetPosition;
	private PointerEventData eventData;
	private bool isDragging;
	private bool isInContainer;
	private bool wantsVisible;
	private bool isOverridden;

	#region MonoBehaviour
	private void Awake()
	{
		tf = transform;
		image = GetComponent<Image>();
		wheelPosition = tf.position;
		targetPosition = wheelPosition;
		wantsVisible = image.enabled;
	}

	private void Update()
	{
		if (isDragging)
		{
			tf.position = eventData.position;
		}
		else
		{
			tf.position = Vector3.MoveTowards(tf.position, targetPosition, tweenSpeed * Time.unscaledDeltaTime);
		}
	}
	#endregion

	#region IIdentificableUI, IPositionableUI
	public int ID { get { return id; } }

	public int CurrentPosition { get { return position; } }
	#endregion

	#region IWheelUI
	public void AttachToWheel()
	{
		isDragging = false;
		isInContainer = false;
		targetPosition = wheelPosition;
	}

	/// <summary>
	/// Keeps the head on the circle of its spot around the wheel's centre, at the pointer's angle.
	/// </summary>
	public void RotateAroundWheel(PointerEventData eventData)
	{
		Vector3 centre = tf.parent.position;
		float radius = Vector3.Distance(wheelPosition, centre);
		Vector3 direction = (Vector3)eventData.position - centre;
		direction.z = 0f;
		targetPosition = centre + direction.normalized * radius;
		tf.position = targetPosition;
	}

	public void Select()
	{
		image.color = selectedColor;
	}

	public void Deselect()
	{
		image.color = deselectedColor;
	}
	#endregion

	#region IContainerUI
	public void AttachToContainer(RectTransform container)
	{
		AttachToContainer((Vector2)container.position);
	}

	/// <summary>
	/// Also ends a drag from the wheel: the head lets go of the pointer and glides to the slot.
	/// </summary>
	public void AttachToContainer(Vector2 position)
	{
		isDragging = false;
		isInContainer = true;
		targetPosition = position;
	}
	#endregion

	#region IDragableUI
	public void Initialize(PointerEventData eventData)
	{
		this.eventData = eventData;
	}

	public void StartDrag()
	{
		isDragging = true;
	}

	/// <summary>
	/// A head let go on the wheel glides back to its spot.
	/// </summary>
	public void StopDrag()
	{
		isDragging = false;
		if (!isInContainer)
		{
			targetPosition = wheelPosition;
		}
	}
	#endregion

	#region Dragging out of a container
	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!isInContainer)
		{
			return;
		}
		Initialize(eventData);
		StartDrag();
	}

	public void OnDrag(PointerEventData eventData)
	{
	}

	/// <summary>
	/// Let go near its wheel spot, the head asks to rejoin; DragManager then attaches its whole
	/// container to the wheel. Anywhere else it glides back to its slot.
	/// </summary>
	public void OnEndDrag(PointerEventData eventData)
	{
		if (!isInContainer || !isDragging)
		{
			return;
		}
		isDragging = false;
		if (Vector2.Distance(eventData.position, wheelPosition) <= joinDistance)
		{
			Singleton<DragManager>.Instance.JoinWheel(id);
		}
	}
	#endregion

	#region IHideable, IOverrideableHideable, IVisibleState
	public void Show()
	{
		wantsVisible = true;
		ApplyVisibility();
	}

	public void Hide()
	{
		wantsVisible = false;
		ApplyVisibility();
	}

	/// <summary>
	/// Show and Hide are remembered but have no effect until the override is disabled.
	/// </summary>
	public void OverrideVisibility(bool visible)
	{
		isOverridden = true;
		image.enabled = visible;
	}

	public void DisableOverride()
	{
		isOverridden = false;
		ApplyVisibility();
	}

	public bool IsVisible { get { return image.enabled; } }

	public bool IsHidden { get { return !image.enabled; } }

	private void ApplyVisibility()
	{
		if (!isOverridden)
		{
			image.enabled = wantsVisible;
		}
	}
	#endregion

	#region ISimpleScalableUI
	public void ScaleUp()
	{
		tf.localScale = Vector3.one;
	}

	public void ScaleDown()
	{
		tf.localScale = Vector3.one * scaledDownSize;
	}
	#endregion
}
