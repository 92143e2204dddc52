/*
 * Event system handler interface that receives pinch gesture data through OnPinch calls.
 */
namespace UnityEngine.EventSystems
{
    public interface IPinchHandler : IEventSystemHandler
    {
        void OnPinch(PinchEventData data);
    }
}
