using UnityEngine;



public class EventThrower : Singleton<EventThrower>
{
    // Event delegates
    public delegate void MinionEventHandler(Transform transform);

    // Events
    public static event MinionEventHandler MakeNoiseEvent;





    // Use this for initialization
    void Awake()
    {
        CacheSingleton(this);
    }

    void Start()
    {

    }

    void Update()
    {

    }



    // Utility
    public static void MakeNoise(Transform transform)
    {
        // Nobody is told while nobody has subscribed, since the event is null then.
        MakeNoiseEvent?.Invoke(transform);
    }

    /// <summary>
    /// Drops all subscribers; the event is static, so they otherwise persist across scene loads.
    /// </summary>
    public static void ClearEvents()
    {
        MakeNoiseEvent = null;
    }

}
