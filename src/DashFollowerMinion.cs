/*
 * While enabled, it takes over from FollowerMinion2 and, on each physics step, moves this object
 * toward a point draggleDistance behind the follow target, turning to face its travel direction.
 * Enabling switches to the player layer and starts the loop. Disabling stops the loop, re-enables
 * the follower component and restores the follower layer.
 */
using UnityEngine;
using System.Collections;

public class DashFollowerMinion : MonoBehaviour
{
	private Transform tf;
	private CharacterController cc;
	private FollowerMinion2 followerMinion;
	private TrailMinion trailMinion;
	private VisualMinion2 visualMinion;
	private IGroupLayerChanger iGroupLayerChanger;
	public float speed;
	public float draggleDistance;

	void Awake()
	{
		tf = transform;
		cc = GetComponent<CharacterController>();
		followerMinion = GetComponent<FollowerMinion2>();
		trailMinion = GetComponent<TrailMinion>();
		visualMinion = GetComponent<VisualMinion2>();
		iGroupLayerChanger = GetComponent<IGroupLayerChanger>();
	}

	void OnEnable()
	{
		followerMinion.enabled = false;
		StartCoroutine(FollowRoutine());
		iGroupLayerChanger.ApplyPlayerLayer();
	}

	void OnDisable()
	{
		StopAllCoroutines();
		followerMinion.SafeEnable();
		if (iGroupLayerChanger != null)
			iGroupLayerChanger.ApplyFollowerLayer();
	}

	private IEnumerator FollowRoutine()
	{
		// The target is read once per run, so a followTarget change only takes effect after the
		// next enable.
		Transform target = followerMinion.followTarget.transform;
		Vector3 draggleTarget = Vector3.zero, dir = Vector3.zero;
		float maxSpeed = 0.0f, moveSpeed = 0.0f;
		yield return Yielders.EndOfFrame;
		while (true)
		{
			// calculate dir to target : to be used for horizontal movement
			draggleTarget = target.position - target.forward * draggleDistance;
			// The vertical component is dropped so movement and facing stay horizontal.
			dir = draggleTarget - tf.position;
			dir.y = 0.0f;
			maxSpeed = Mathm.MagnitudeXZ(dir);
			// The cap prevents a fixed step from overshooting, e.g. being 0.1 units away with a
			// 0.02 s fixed step allows at most 5 units per second, which covers exactly 0.1.
			moveSpeed = Mathf.Clamp(speed, 0.0f, maxSpeed / Time.fixedDeltaTime);
			cc.enabled = true;
			cc.Move(dir.normalized * moveSpeed * Time.fixedDeltaTime);
			// Near-zero vectors are skipped so LookRotation is not given a zero direction once the
			// point is reached.
			if (!Mathm.Approx(dir, Vector3.zero, 0.01f))
				tf.rotation = Quaternion.LookRotation(dir);
			yield return Yielders.FixedUpdate;
		}
	}
}
