/*
 * Plays the input tutorial prompt once each time it is enabled: the handle is shown and the legacy
 * animation starts, then Update disables the component when playback ends, hiding the handle.
 */
using UnityEngine;

public class InputTutorialManager : Singleton<InputTutorialManager>
{
    public GameObject handle;

    public Animation legacyAnimation;

    private void Awake()
    {
        Singleton<InputTutorialManager>.CacheSingleton(this);
    }

    private void OnEnable()
    {
        this.handle.SetActive(true);
        this.legacyAnimation.Play();
    }

    private void Update()
    {
        if (!this.legacyAnimation.isPlaying)
        {
            this.enabled = false;
        }
    }

    private void OnDisable()
    {
        this.handle.SetActive(false);
    }
}
