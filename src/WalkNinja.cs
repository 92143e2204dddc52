/*
 * Moves the object to a destination transform when enabled, then turns it to match that
 * transform's forward direction and disables itself. SetDestination must come before enabling,
 * because the coroutine reads destination as soon as it starts. The NavGridAgent disabling itself
 * is taken as the sign of arrival.
 */
using UnityEngine;
using System.Collections;

public class WalkNinja : MonoBehaviour, IDestination
{
	Transform tf;
	NavGridAgent navGridAgent;
	Rotate rotate;
	Transform destination;
	public RotationPropertiesNinja rotationProperties;
	public float moveSpeed;
	public float timeout = 1;

	void Awake()
	{
		navGridAgent = GetComponent<NavGridAgent>();
		rotate = GetComponent<Rotate>();
		tf = transform;

	}
	void OnEnable()
	{
		StartCoroutine(WalkRoutine());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}


	IEnumerator WalkRoutine()
	{
		navGridAgent.SetDestination(new Target(destination), moveSpeed, false);
		while(navGridAgent.enabled)
		{
			yield return null;
		}
		rotate.ApplyRotation(destination.forward, rotationProperties);
		rotate.enabled = true;
		// Rotate runs for two frames before the loop starts polling it.
		yield return null;
		yield return null;
		while(rotate.enabled)
		{
			yield return null;
			// The rotation also ends when the normalized angle gets within 1e-08 of zero, even if
			// Rotate is still enabled.
			if(Mathm.Approx(rotate.NormalizedAngle, 0, 1e-08f))
			{
				break;
			}
		}
		rotate.enabled = false;
		enabled = false;
	}

	public void SetDestination(Transform destination)
	{
		this.destination = destination;
	}
}
