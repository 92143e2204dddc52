using UnityEngine;

/// <summary>
/// A wheel head that can be parked in a container slot, given as the slot's RectTransform or as its
/// position.
/// </summary>
public interface IContainerUI {
	void AttachToContainer(RectTransform container);
	void AttachToContainer(Vector2 position);
}
