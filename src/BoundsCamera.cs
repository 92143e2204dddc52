using UnityEngine;

/// <summary>
/// Just adds a point
/// </summary>
public class BoundsCamera : MonoBehaviour
{
    Transform tf;

	void Awake()
    {
		tf = transform;
	}

    /// <summary>
    /// Registers in Start rather than Awake so the camera limiter singleton has had its own Awake;
    /// with no limiter in the scene the point is ignored.
    /// </summary>
    void Start()
    {
		if(Singleton<LimitPositionCamera>.Exists)
			Singleton<LimitPositionCamera>.Instance.AddOrthoLimitPoint(tf.position);
	}
}
