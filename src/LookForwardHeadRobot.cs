/*
 * While enabled, a coroutine re-aims the head again and again at a point 10 units ahead of this
 * transform plus a random offset. The same random value goes on x and z, and its sign is picked
 * with even odds.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections;

public class LookForwardHeadRobot : MonoBehaviour
{
	private Transform tf;
	private Vector3 target;
	public SmoothLookAtConstraint head;
	public float speed;
	public MinMax targetOffset;
	public float randomizeFrequency;
	
	void Awake ()
	{
		tf = transform;
	}
	
	void OnEnable ()
	{
		head.noTargetMode = UnityConstraints.NO_TARGET_OPTIONS.RESET_5D;
		head.enabled = true;
		
		StartCoroutine(WaypointRoutine());
	}
	
	void OnDisable ()
	{
		StopAllCoroutines();
	}
	
	void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.gray;
		Gizmos.DrawCube(target, Vector3.one);
	}
	
	IEnumerator WaypointRoutine ()
	{
		Vector3 target = Vector3.zero;
		Vector3 randomOffset = Vector3.one;
		float random = 0;
		while (true)
		{
			randomOffset = Vector3.one;
			random = Random.value;
			// Example: with targetOffset from 1 to 3, the value falls between 1 and 3 or between
			// -3 and -1. The y offset stays at 1, from Vector3.one.
			if (random > 0.5f)
				random = Random.Range(targetOffset.min, targetOffset.max);
			else
				random = Random.Range(-targetOffset.max, -targetOffset.min);
			randomOffset.x = random;
			randomOffset.z = random;
			
			head.speed = speed;
			target = tf.position + (tf.forward * 10f) + randomOffset;
			head.position = target;
			// The local variable hides the field, so the field is copied here explicitly for the
			// gizmo.
			this.target = target;
			// Example: a randomizeFrequency of 2 waits 0.5 between re-aims.
			yield return Yielders.GetRealTime(1f / randomizeFrequency);
		}
	}
}
