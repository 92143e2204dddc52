/*
 * Event system handler interface that receives rotate gesture data through OnRotate calls.
 */
namespace UnityEngine.EventSystems
{
    public interface IRotateHandler : IEventSystemHandler
    {
        void OnRotate(RotateEventData data);
    }
}
