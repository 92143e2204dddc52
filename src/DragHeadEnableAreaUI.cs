using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The touch area of one spot on the wheel; areaPosition is the ID of the head that sits there.
/// DragManager enables it only while that head is on the wheel. A press starts the head's drag, a
/// drag leaving the area releases the head into a container, and letting go on the area makes that
/// ninja the current one.
/// </summary>
public class DragHeadEnableAreaUI : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerExitHandler, IPointerUpHandler
{
	public int areaPosition;

	public void OnPointerDown(PointerEventData eventData)
	{
		Singleton<DragManager>.Instance.OnBeginDrag(eventData, areaPosition);
	}

	public void OnDrag(PointerEventData eventData)
	{
		Singleton<DragManager>.Instance.OnDrag(eventData, areaPosition);
	}

	/// <summary>
	/// DragManager keeps the last head on the wheel; the drag then goes on and ends as usual.
	/// </summary>
	public void OnPointerExit(PointerEventData eventData)
	{
		if (eventData.dragging && Singleton<DragManager>.Instance.IsDragging)
		{
			Singleton<DragManager>.Instance.ReleaseCurrentFromWheel();
		}
	}

	/// <summary>
	/// Once its head has left for a container this area is disabled and gets no release.
	/// </summary>
	public void OnPointerUp(PointerEventData eventData)
	{
		Singleton<DragManager>.Instance.OnEndDrag(eventData, areaPosition);
	}
}
