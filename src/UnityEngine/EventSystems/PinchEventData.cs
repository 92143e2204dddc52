namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Pointer data of a pinch, passed to IPinchHandler.OnPinch.
    /// </summary>
    public class PinchEventData : PointerEventData
    {
        public PinchEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }
}
