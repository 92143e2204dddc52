using UnityEngine.EventSystems;

/// <summary>
/// A wheel head the player drags: Initialize takes the pointer data of the press, then StartDrag and
/// StopDrag bracket the drag.
/// </summary>
public interface IDragableUI {
	void Initialize(PointerEventData eventData);
	void StartDrag();
	void StopDrag();
}
