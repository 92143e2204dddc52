/*
 * Casts line probes from this object to the side, front and back marker transforms on a frame-skip
 * schedule, then turns the cached hits into an escape direction. Update runs CheckCollisions only
 * when the FrameSkip target is reached, which stores each hit and the vector toward each marker.
 * GetFreeDirection reads those cached results: it picks the side with fewer blocked probes and
 * returns the first clear direction (back first, then the preferred side, then the other). If
 * every probe is blocked, it returns the direction whose hit point is farthest away in the XZ
 * plane. Results are only as fresh as the last probe.
 */
using UnityEngine;

public class CollisionAnalyzerNinja : MonoBehaviour
{
	private Transform tf;
	/// <summary>
	/// Each marker gets one hit slot and one direction slot, sized in Awake from the inspector
	/// arrays, so these arrays follow the marker counts present at Awake.
	/// </summary>
	private RaycastHit[] leftSideHits, rightSideHits;
	private RaycastHit frontHit, backHit;
	public Transform[] leftSideTransform, rightSideTransform;
	public Transform frontTransform, backTransform;
	private Vector3[] leftSideDirection, rightSideDirection;
	private Vector3 backDirection;
	public LayerMask rayCastMask;
	public FrameSkip checkCollisions;

	void Awake()
	{
		tf = transform;
		leftSideHits = new RaycastHit[leftSideTransform.Length];
		rightSideHits = new RaycastHit[rightSideTransform.Length];
		leftSideDirection = new Vector3[leftSideTransform.Length];
		rightSideDirection = new Vector3[rightSideTransform.Length];
	}

	void Update()
	{
		// Unscaled delta time keeps the probe rate the same when the time scale is slowed.
		if (checkCollisions.IsTargetReached(Time.unscaledDeltaTime))
			CheckCollisions();
	}

	void OnDrawGizmosSelected()
	{
		// Hit data is only filled once CheckCollisions has run, which happens only while enabled,
		// and its arrays only exist once Awake has run.
		if (!enabled || leftSideHits == null)
			return;

		for (int i = 0; i < leftSideTransform.Length; i++)
			DrawGizmoLine(leftSideHits[i], leftSideTransform [i].position);
		for (int i = 0; i < rightSideTransform.Length; i++)
			DrawGizmoLine(rightSideHits[i], rightSideTransform [i].position);
		DrawGizmoLine(frontHit, frontTransform.position);
		DrawGizmoLine(backHit, backTransform.position);
	}

	private void CheckCollisions()
	{
		for (int i = 0; i < leftSideTransform.Length; i++)
		{
			// Each Linecast overwrites the previous hit; when nothing is hit, the stored hit has a
			// null collider, and the later methods treat that as a clear probe.
			Physics.Linecast(tf.position,leftSideTransform[i].position,out leftSideHits[i], rayCastMask);
			// The unnormalized vector to the marker is stored, and GetFreeDirection normalizes
			// whichever one is chosen.
			leftSideDirection[i] = leftSideTransform[i].position - tf.position;
		}
		for (int i = 0; i < rightSideTransform.Length; i++)
		{
			Physics.Linecast(tf.position,rightSideTransform[i].position,out rightSideHits[i], rayCastMask);
			rightSideDirection[i] = rightSideTransform[i].position - tf.position;
		}
		Physics.Linecast(tf.position,frontTransform.position,out frontHit, rayCastMask);
		Physics.Linecast(tf.position,backTransform.position,out backHit, rayCastMask);
		// The front marker is probed and drawn, but no direction is stored for it.
		backDirection = backTransform.position - tf.position;
	}

	private Position GetPositionWithLessCollision(Transform follower)
	{
		int left = 0, right = 0;
		for (int i = 0; i < leftSideHits.Length; i++)
			if (leftSideHits[i].collider != null)
				left ++;
		for (int i = 0; i < rightSideHits.Length; i++)
			if (rightSideHits[i].collider != null)
				right ++;
		// The side with fewer blocked probes becomes preferred, e.g. 2 left hits against 1 right
		// hit gives Right, and a tie such as 1 and 1 falls to Left.
		if (left > right)
			return Position.Right;
		else if (left < right)
			return Position.Left;
		else
			return Position.Left;
	}

	private bool GetDirectionWithNoCollisions(Transform follower, Position preferredPosition, out Vector3 position)
	{
		// Straight back wins whenever its probe is clear, before either side is considered.
		if (backHit.collider == null)
		{
			position = backDirection;
			return true;
		}

		// The preferred side's markers are tried in array order, then the other side's, and the
		// first clear probe wins.
		if (preferredPosition == Position.Left)
		{
			for (int i = 0; i < leftSideHits.Length; i++)
			{
				if (leftSideHits[i].collider == null)
				{
					position = leftSideDirection[i];
					return true;
				}
			}
			for (int i = 0; i < rightSideHits.Length; i++)
			{
				if (rightSideHits[i].collider == null)
				{
					position = rightSideDirection[i];
					return true;
				}
			}
		}
		else if (preferredPosition == Position.Right)
		{
			for (int i = 0; i < rightSideHits.Length; i++)
			{
				if (rightSideHits[i].collider == null)
				{
					position = rightSideDirection[i];
					return true;
				}
			}
			for (int i = 0; i < leftSideHits.Length; i++)
			{
				if (leftSideHits[i].collider == null)
				{
					position = leftSideDirection[i];
					return true;
				}
			}
		}

		// Every probe was blocked, so the caller falls back to the farthest-hit search.
		position = Vector3.zero;
		return false;
	}

	private bool GetBestDirectionWithCollisions(Transform follower, Position preferredPosition, out Vector3 position)
	{
		// Because a candidate must be strictly farther than the current best, equal distances keep
		// the earlier-checked direction (back, then the preferred side).
		float maxSqrDistance = 0.0f, sqrDistance = 0.0f;
		Vector3 direction = Vector3.zero;

		// Distance is measured in the XZ plane from here to the hit point, so height differences
		// do not count.
		sqrDistance = Vector3Extensions.SquareDistanceXZ(tf.position, backHit.point);
		if (sqrDistance > maxSqrDistance)
		{
			maxSqrDistance = sqrDistance;
			direction = backDirection;
		}

		if (preferredPosition == Position.Left)
		{
			for (int i = 0; i < leftSideHits.Length; i++)
			{
				sqrDistance = Vector3Extensions.SquareDistanceXZ(tf.position, leftSideHits[i].point);
				if (sqrDistance > maxSqrDistance)
				{
					maxSqrDistance = sqrDistance;
					direction = leftSideDirection[i];
				}
			}
			for (int i = 0; i < rightSideHits.Length; i++)
			{
				sqrDistance = Vector3Extensions.SquareDistanceXZ(tf.position, rightSideHits[i].point);
				if (sqrDistance > maxSqrDistance)
				{
					maxSqrDistance = sqrDistance;
					direction = rightSideDirection[i];
				}
			}
		}
		else if (preferredPosition == Position.Right)
		{
			for (int i = 0; i < rightSideHits.Length; i++)
			{
				sqrDistance = Vector3Extensions.SquareDistanceXZ(tf.position, rightSideHits[i].point);
				if (sqrDistance > maxSqrDistance)
				{
					maxSqrDistance = sqrDistance;
					direction = rightSideDirection[i];
				}
			}
			for (int i = 0; i < leftSideHits.Length; i++)
			{
				sqrDistance = Vector3Extensions.SquareDistanceXZ(tf.position, leftSideHits[i].point);
				if (sqrDistance > maxSqrDistance)
				{
					direction = leftSideDirection[i];
					maxSqrDistance = sqrDistance;
				}
			}
		}

		position = direction;
		return true;
	}

	private void DrawGizmoLine(RaycastHit hitInfo, Vector3 position)
	{
		// A clear probe is drawn in blue out to its marker; a blocked probe is drawn in red only
		// up to the hit point.
		if (hitInfo.collider == null)
		{
			Gizmos.color = Color.blue;
			Gizmos.DrawLine(tf.position, position);
		}
		else
		{
			Gizmos.color = Color.red;
			Gizmos.DrawLine(tf.position, hitInfo.point);
		}
	}

	/// <summary>
	/// The chosen direction is returned as a unit vector, e.g. a back direction of (0, 0, -2) comes
	/// back as (0, 0, -1).
	/// </summary>
	public Vector3 GetFreeDirection(Transform follower)
	{
		Vector3 direction = Vector3.zero;
		Position pos = GetPositionWithLessCollision(follower);
		if (GetDirectionWithNoCollisions(follower, pos, out direction))
			return direction.normalized;

		if (GetBestDirectionWithCollisions(follower, pos, out direction))
			return direction.normalized;

		Debug.LogError("No direction found at all, this is bad");
		return Vector3.zero;
	}
}
