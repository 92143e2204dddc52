/*
 * Shows where a dash would end: while enabled, each frame it asks the parent's IDash for the dash
 * position and moves the target marker there at this object's height. It also stretches the
 * gradient along Y to the XZ distance times scaler. Disabling hides both renderers and the
 * revolver handle.
 */
using System;
using UnityEngine;

public class DashTargetingNinja : MonoBehaviour
{
	private Transform tf;
	private IDash iDash;
	public Renderer targetRenderer;
	public Renderer gradientRenderer;
	public Transform targetTransform;
	public Transform gradientTransform;
	public bool useRevolvers = true;
	public GameObject revolverHandle;
	[Range(0.1f, 1.9f)]
	public float scaler = 0.5f;

	private Vector3 dashPosition;
	private Vector3 gradientPosition;
	private float gradientScaleY;
	private Vector3 gradientScale;

	void Awake()
	{
		tf = transform;
		iDash = transform.parent.GetComponent<IDash>();
	}

	void OnEnable()
	{
		revolverHandle.SetActive(useRevolvers);
		// The markers are placed before the renderers are shown, so they do not appear for a frame
		// at a stale position.
		CalculateAndSetRenderers();
		targetRenderer.enabled = true;
		gradientRenderer.enabled = true;
	}

	void Update()
	{
		CalculateAndSetRenderers();
	}

	void OnDisable()
	{
		targetRenderer.SafeDisable();
		gradientRenderer.SafeDisable();
		revolverHandle.SetActive(false);
	}

	private void CalculateAndSetRenderers()
	{
		dashPosition = iDash.GetDashPosition();
		gradientScaleY = Vector3Extensions.DistanceXZ(tf.position, dashPosition);
		gradientScale = gradientTransform.localScale;
		// For example, a point 4 units away with a scaler of 0.5 gives a Y scale of 2, and the
		// clamp keeps the scale from going negative.
		gradientScale.y = Mathf.Clamp(gradientScaleY * scaler,0, Mathf.Infinity);
		gradientTransform.localScale = gradientScale;
		// The target is kept at this object's height, which drops the raycast offset from the dash
		// position.
		dashPosition.y = tf.position.y;
		targetTransform.position = dashPosition;
	}
}
