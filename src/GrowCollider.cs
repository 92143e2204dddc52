/*
 * Grows the required sphere collider from radius.min toward the top of the radius range over
 * growTime seconds, shaped by growCurve. It then disables itself, and the collider is only enabled
 * while the component is.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class GrowCollider : MonoBehaviour 
{

	private SphereCollider sphereCollider;
	public float growTime;
	public MinMax radius;
	public InterpolationType growCurve;

	private float cnt;
	private float currentRadius;
	private float interpolatedValue;
	
	#region Implementation
	void Awake()
	{
		sphereCollider = GetComponent<SphereCollider>();
		sphereCollider.enabled = false;
	}

	void OnEnable()
	{
		sphereCollider.radius = radius.min;
		sphereCollider.enabled = true;
		cnt = 0;
	}
	#endregion

	void Update()
    {
	    cnt += Time.deltaTime;

	    // For example, with growTime 2 after 1 second, 0.5 goes through the curve. DeNormalize
	    // then maps the curved value into the radius range.
	    interpolatedValue = Mathm.Interpolate(0f, 1, cnt / growTime, growCurve);
	    currentRadius = Mathm.DeNormalize(interpolatedValue, radius);
	    sphereCollider.radius = currentRadius;

	    if (cnt >= growTime)
	        enabled = false;
    }

	void OnDisable()
	{
		sphereCollider.enabled = false;
	}

}
