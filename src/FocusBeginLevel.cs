/// <summary>
/// Caches itself as its Singleton instance during Awake and does nothing else.
/// </summary>
public class FocusBeginLevel: Singleton<FocusBeginLevel>
{
    private void Awake()
    {
        CacheSingleton(this);
    }
}
