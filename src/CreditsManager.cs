/*
 * Shows the credits while this component is enabled: enabling activates the handle object and
 * plays the legacy animation, and disabling hides the handle again.
 */
using UnityEngine;

public class CreditsManager : Singleton<CreditsManager>
{
    public GameObject handle;
    public Animation legacyAnimation;

    public bool IsPlayingAnimation
    {
        // Lets callers wait until the credits animation has run out.
        get { return legacyAnimation.isPlaying; }
    }


    private void Awake()
    {
        CacheSingleton(this);
    }

    private void OnEnable()
    {
        handle.SetActive(true);
        legacyAnimation.Play();
    }

    private void OnDisable()
    {
        handle.SetActive(false);
    }
}
