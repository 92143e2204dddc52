using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A head of the legacy wheel: an arm turning about the wheel's centre (its parent), first set at
/// baseAngle, the angle of its spot initialPosition. While dragged it turns to the pointer's angle
/// within the angle limits, until the drag or the press ends; then it turns back to its spot. Parked
/// in a container, it stands at the slot's position instead.
/// </summary>
public class LogicHeadUI : MonoBehaviour, IIdentificableUI, IPositionableUI, IRotatableUI, IRotationCalculatorUI, IWheelUI, IContainerUI, IDragableUI, IHideable
{
	public int id;
	public int initialPosition;
	public float baseAngle;

	public Color selectedColor = Color.white;
	public Color deselectedColor = new Color(0.6f, 0.6f, 0.6f, 1f);

	/// <summary>
	/// Degrees a second the head turns back to its spot.
	/// </summary>
	public float turnSpeed = 720f;

	private Transform tf;
	private Image image;
	private Vector3 wheelLocalPosition;
	private PointerEventData eventData;
	private Vector2 angleLimits = new Vector2(-180f, 180f);
	private float currentAngle;
	private bool isDragging;
	private bool isInContainer;

	private void Awake()
	{
		tf = transform;
		image = GetComponent<Image>();
		wheelLocalPosition = tf.localPosition;
		currentAngle = baseAngle;
		tf.localRotation = BaseRotation;
	}

	private void Update()
	{
		if (isInContainer)
		{
			return;
		}
		if (isDragging && eventData.dragging)
		{
			currentAngle = Mathf.Clamp(PointerAngle(), angleLimits.x, angleLimits.y);
			tf.localRotation = GetRotation(currentAngle);
		}
		else
		{
			isDragging = false;
			currentAngle = Mathf.MoveTowardsAngle(currentAngle, baseAngle, turnSpeed * Time.unscaledDeltaTime);
			tf.localRotation = GetRotation(currentAngle);
		}
	}

	#region IIdentificableUI, IPositionableUI, IRotatableUI
	public int ID { get { return id; } }

	public int CurrentPosition { get { return initialPosition; } }

	public float CurrentAngle { get { return currentAngle; } }

	public float BaseAngle { get { return baseAngle; } }
	#endregion

	#region IRotationCalculatorUI
	public Quaternion BaseRotation { get { return Quaternion.Euler(0f, 0f, baseAngle); } }

	public PointerEventData EventData { get { return eventData; } }

	/// <summary>
	/// The wheel's centre on screen.
	/// </summary>
	public Vector2 ReferencePosition { get { return tf.parent.position; } }

	public Vector2 AngleLimits {
		get { return angleLimits; }
		set { angleLimits = value; }
	}

	public void Initialize(PointerEventData eventData)
	{
		this.eventData = eventData;
	}

	public Quaternion GetRotation()
	{
		return GetRotation(PointerAngle());
	}

	public Quaternion GetRotation(float angle)
	{
		return Quaternion.Euler(0f, 0f, Mathf.Clamp(angle, angleLimits.x, angleLimits.y));
	}
	/// <summary>
	/// The pointer's angle about the wheel's centre, in degrees from -180 to 180.
	/// </summary>
	private float PointerAngle()
	{
		Vector2 direction = eventData.position - ReferencePosition;
		return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
	}
	#endregion

	#region IWheelUI
	public void AttachToWheel()
	{
		isInContainer = false;
		tf.localPosition = wheelLocalPosition;
	}

	public void RotateAroundWheel(PointerEventData eventData)
	{
		Initialize(eventData);
		currentAngle = Mathf.Clamp(PointerAngle(), angleLimits.x, angleLimits.y);
		tf.localRotation = GetRotation(currentAngle);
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

	public void AttachToContainer(Vector2 position)
	{
		isDragging = false;
		isInContainer = true;
		tf.position = position;
		tf.rotation = Quaternion.identity;
	}
	#endregion

	#region IDragableUI
	public void StartDrag()
	{
		isDragging = true;
	}

	public void StopDrag()
	{
		isDragging = false;
	}
	#endregion

	#region IHideable
	public void Show()
	{
		image.enabled = true;
	}

	public void Hide()
	{
		image.enabled = false;
	}
	#endregion
}
