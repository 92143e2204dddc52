/*
 * Pooled one-shot trail effect. It registers with the effects pool on Awake, plays its
 * sprite-sheet animation when enabled, turns itself off once the animation has disabled itself,
 * and releases itself to the pool on every disable.
 */
using UnityEngine;

public class TrailDash : ObjectPoolItem, IDirectionEffect {
	
	#region Interitance components
	
	private Transform tf;
	
	#endregion
	private SpriteSheetAnimation spriteSheetAnimation;

    private void Awake()
    {
        tf = transform;
        spriteSheetAnimation = GetComponentInChildren<SpriteSheetAnimation>();
        Singleton<EffectsPool>.Instance.Register(this);
    }
	private void OnEnable()
	{
	    spriteSheetAnimation.enabled = true;
	}
	private void Update()
	{
	    if (!spriteSheetAnimation.enabled)
	    {
	        enabled = false;
	    }
	}
	private void OnDisable()
	{
	    // The pool may no longer exist when this is disabled, so release only happens if it does.
	    if (Singleton<EffectsPool>.ExistsNoSearch)
	    {
	        Singleton<EffectsPool>.Instance.Release(this);
	    }
	}
	#region IDirectionEffect implementation
	
	public void SetPosition(Vector3 position)
	{
		tf.position = position;
	}
	
	public void SetLookDirection(Vector3 lookDirection)
	{
		// Faces opposite the given direction; a look direction of +Z turns the effect toward -Z.
		tf.rotation = Quaternion.LookRotation(-lookDirection);
	}
	
	#endregion
}
