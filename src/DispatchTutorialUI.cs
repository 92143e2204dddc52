/*
 * Shows or hides the dispatch tutorial by toggling this component, whose enable and disable
 * callbacks switch the handle object on and off to match.
 */
using UnityEngine;

public class DispatchTutorialUI : Singleton<DispatchTutorialUI>, IHideable
{
    public GameObject handle;

    private void Awake()
    {
        Singleton<DispatchTutorialUI>.CacheSingleton(this);
    }

    private void OnEnable()
    {
        this.handle.SetActive(true);
    }

    private void OnDisable()
    {
        this.handle.SetActive(false);
    }

    public void Show()
    {
        this.enabled = true;
    }

    public void Hide()
    {
        this.enabled = false;
    }
}
