/*
 * Keeps one game-wide time scale in static fields, which every frame eases toward a target with
 * SmoothDamp over the current fade time. When manualUpdate is set, the inspector values drive the
 * scale directly instead.
 */
using UnityEngine;

public class EnvironmentTime : MonoBehaviour
{
    [SerializeField]
    private float debugTimeScale;
    [SerializeField]
    private float debugFadeTime;
    public bool manualUpdate = false;


    private static float s_smoothVelocity = 0f;
    private static float s_timeScale = 1f;   // Should be accessed through timeScale
    private static float s_targetTimeScale = 1f;
    private static float s_fadeTime = 0f;
    /// <summary>
    /// Clamped to a tiny positive minimum, so a scale of 0 still yields 0.0000001 and never zero.
    /// </summary>
    public static float deltaTime { get { return Mathf.Clamp(Time.unscaledDeltaTime * s_timeScale, 0.0000001f, + Mathf.Infinity); } }
    public static float timeScale { get { return s_timeScale; } }
    
    private void Update()
    {
        if (manualUpdate)
        {
            ManualUpdate();
        }
        else
        {
            AutomaticUpdate();
        }
    }

    private void ManualUpdate()
    {
        s_timeScale = debugTimeScale;
        s_fadeTime = debugFadeTime;
    }

    private void AutomaticUpdate()
    {
        // Writes back to the inspector fields so the live values can be watched there.
        s_timeScale = Mathf.SmoothDamp(s_timeScale, s_targetTimeScale, ref s_smoothVelocity, s_fadeTime);
        debugTimeScale = s_timeScale;
        debugFadeTime = s_fadeTime;
    }

    /// <summary>
    /// Sets both current and target, so no easing follows.
    /// </summary>
    public static void SetTimeScaleRaw(float timeScale)
    {
        s_timeScale = timeScale;
        s_targetTimeScale = s_timeScale;
    }
    
    /// <summary>
    /// Keeps whatever fade time was set before.
    /// </summary>
    public static void SetTimeScale(float targetTimeScale)
    {
        s_targetTimeScale = targetTimeScale;
    }

    public static void SetTimeScale(float targetTimeScale, float fadeTime)
    {
        s_targetTimeScale = targetTimeScale;
        s_fadeTime = fadeTime;
    }
}
