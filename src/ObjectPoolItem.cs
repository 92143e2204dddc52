using UnityEngine;

/// <summary>
/// Base of the pooled effects that EffectsPool hands out with Claim and takes back with Release;
/// each item registers itself with the pool in its Awake.
/// </summary>
public abstract class ObjectPoolItem : MonoBehaviour {
}
