/// <summary>
/// Caches itself as its Singleton instance during Awake and does nothing else.
/// </summary>
public class FocusEndLevel: Singleton<FocusEndLevel>
{
    private void Awake()
    {
        CacheSingleton(this);
    }
}
