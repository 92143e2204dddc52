namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Pointer data of a two-finger rotation, passed to IRotateHandler.OnRotate.
    /// </summary>
    public class RotateEventData : PointerEventData
    {
        public RotateEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }
}
