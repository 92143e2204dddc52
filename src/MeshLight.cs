/*
 * Wraps a mesh light whose on state is the component's enabled flag, which OnEnable and OnDisable
 * mirror into the Animator's Enabled bool. While enabled, Update copies the renderer bounds to an
 * adaptive collider on this object or its children, if one exists. TurnOn and TurnOff toggle that
 * collider together with the component.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class MeshLight : MonoBehaviour, ILight, IFlicker, IGetBounds {
	
	Animator animator;
	IAdaptiveCollider iAdaptiveCollider;
	MeshRenderer meshRenderer;
	
	void Awake() {
		animator = GetComponent<Animator>();
		iAdaptiveCollider = GetComponentInChildren<IAdaptiveCollider>();
		meshRenderer = GetComponent<MeshRenderer>();
	}
	
	void OnEnable () {
		animator.SetBool(AnimatorHash.Enabled, true);
	}

	void Update () {
		// Runs only while enabled, so the collider stops tracking the mesh once the light is off.
		if (iAdaptiveCollider != null) iAdaptiveCollider.SetBounds(meshRenderer.bounds);
	}
	
	void OnDisable() {
		// Guarded because OnDisable can run when the Animator is gone or not yet initialized.
		if (animator != null && animator.isInitialized) animator.SetBool(AnimatorHash.Enabled, false);
	}
	
	public void TurnOn() {
		enabled = true;
		
		if (iAdaptiveCollider != null) iAdaptiveCollider.Enabled = true;
	}
	
	public void TurnOff() {
		// Unity's bool conversion is false for a destroyed object, so TurnOff after destruction
		// does nothing.
		if (this) {
			enabled = false;
			
			if (iAdaptiveCollider != null) iAdaptiveCollider.Enabled = false;
		}
	}
	
	[ContextMenu("Turn on flicker")]
	public void TurnOnFlicker() {
		animator.SetBool(AnimatorHash.Flicker, true);
	}
	
	[ContextMenu("Turn off flicker")]
	public void TurnOffFlicker() {
		if (animator != null) animator.SetBool(AnimatorHash.Flicker, false);
	}
	
	public Bounds GetBounds() {
		return meshRenderer.bounds;
	}
}
