/*
 * Sets the default clip's playback speed on the attached legacy Animation whenever this component
 * is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class DefaultAnimationSpeed : MonoBehaviour
{
    private Animation legacyAnimation;

    [Range(0f, 10f)]
    public float speed = 1f;

    private void Awake()
    {
        legacyAnimation = GetComponent<Animation>();
    }

    private void OnEnable()
    {
        // Awake has already cached the reference; only the default clip's state changes, not other
        // clips'.
        legacyAnimation[legacyAnimation.clip.name].speed = speed;
    }
}
