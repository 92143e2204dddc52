/*
 * Selectable wheel UI contract for attaching to a wheel and rotating around it using pointer event
 * data.
 */
using UnityEngine.EventSystems;

internal interface IWheelUI : ISelectable
{
    void AttachToWheel();
    void RotateAroundWheel(PointerEventData eventData);
}
