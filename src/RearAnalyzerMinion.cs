/*
 * Finds a wall-free direction behind a leader. It casts an odd number of rays in a fan around the
 * leader's backward vector at floorOffset height and sorts them into left, center and right lists
 * ordered from the center outward. It returns the center direction if that ray is clear. Otherwise
 * it searches the side the follower stands on first, then the other side, and returns Vector3.zero
 * if every ray hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class RearAnalyzerMinion : BaseBehaviour
{
	
	[Range (1, 20)]
	public int rayCount;

	[Range (1f, 270)]
	public float maxAngle;

	[Range (0f, 2f)]
	public float floorOffset;

	public float rayDistance;

	CheckHit checkler;

	/// <summary>
	/// 21 slots fit the largest count, since 20 is raised to 21 below.
	/// </summary>
	Ray[] rays = new Ray[21];

	List<Ray> leftRays = new List<Ray> ();
	List<Ray> rightRays = new List<Ray> ();
	Ray centerRay = new Ray ();

	List<RaycastHit> leftHitInfo = new List<RaycastHit> ();
	List<RaycastHit> rightHitInfo = new List<RaycastHit> ();
	RaycastHit centerHitInfo = new RaycastHit ();

	List<float> leftAngle = new List<float> ();
	List<float> rightAngle = new List<float> ();

	public LayerMask wallMask;

	void Awake ()
	{
	}

	void Start ()
	{
	}

	public Vector3 GetFreeDirection (Transform follower, Transform leader, float rayDistance)
	{
		this.rayDistance = rayDistance;

		leftHitInfo.Clear ();
		rightHitInfo.Clear ();
		leftAngle.Clear ();
		rightAngle.Clear ();

		leftRays.Clear ();
		rightRays.Clear ();

		float angle = 0;

		// An even count gains one ray so that a center ray exists, so 4 becomes 5; the public
		// field itself is changed.
		if (rayCount % 2 == 0) {
			rayCount++;
		}

		int halfLength = rayCount / 2;

		for (int i = 0; i < rayCount; i++) {

			rays [i] = new Ray ();

			rays [i].origin = leader.position + new Vector3 (0, floorOffset, 0);

			//Left
			if (i < rayCount / 2) {
				// Left angles run from maxAngle inward in steps of maxAngle / halfLength. With 5
				// rays and maxAngle 90 they are 90 then 45, and inserting at 0 orders the list
				// from the center outward.
				angle = maxAngle - (maxAngle / halfLength) * i;
				Quaternion rotation = Quaternion.AngleAxis (angle, leader.up);
				rays [i].direction = rotation * -leader.forward;

				leftRays.Insert (0, rays [i]);
				leftAngle.Insert (0, angle);
			}

			//Center
			else if (i == rayCount / 2) {
				angle = 0;

				rays [i].direction = -leader.forward;

				centerRay = rays [i];
			}

			//Right
			else if (i > rayCount / 2) {
				// angle is 0 after the center ray, so the right angles are 45 and then 90 in the
				// same example.
				angle += maxAngle / halfLength;
				Quaternion rotation = Quaternion.AngleAxis (-angle, leader.up);
				rays [i].direction = rotation * -leader.forward;

				rightRays.Add (rays [i]);
				rightAngle.Add (-angle);
			}

			RaycastHit hitInfo;

			// On a miss hitInfo keeps a null collider, which the checks below read as a free
			// direction.
			if (Physics.Raycast (rays [i], out hitInfo, rayDistance, wallMask)) {
				Debug.DrawLine (rays [i].origin, rays [i].origin + rays [i].direction * rayDistance, Color.red);
			} else {
				Debug.DrawLine (rays [i].origin, rays [i].origin + rays [i].direction * rayDistance, Color.blue);
			}

			if (i < rayCount / 2) {
				leftHitInfo.Insert (0, hitInfo);
			} else if (i == rayCount / 2) {
				centerHitInfo = hitInfo;
			} else if (i > rayCount / 2) {
				rightHitInfo.Add (hitInfo);
			}
		}	

		//Not hit center ray
		if (centerHitInfo.collider == null) {			
			return centerRay.direction;
		}

		Direction direction = Direction.None;

		//Set direction
		Vector3 direct = leader.InverseTransformPoint (follower.position);

		// The follower's local x picks the side to try first; exactly 0 leaves None, which logs an
		// error.
		if (direct.x < 0) {
			direction = Direction.Left;
		} else if (direct.x > 0) {
			direction = Direction.Right;
		}



		//0 > Left--Right  < Left Index
		//Left Direction
		if (direction == Direction.Left) {
			//Calc from Left to Right
			//Check first left.

			for (int i = 0; i < leftHitInfo.Count; i++) {
				if (leftHitInfo [i].collider == null) {
					return leftRays [i].direction;
				} 
			}

			//Now check right
			for (int i = 0; i < leftHitInfo.Count; i++) {
				if (rightHitInfo [i].collider == null) {
					return rightRays [i].direction;
				}
			}
		}

		//0 > Left--Right  < Left Index
		//Right Direction
		else if (direction == Direction.Right) {
			//Calc from Right to Left
			//Check first right.
			for (int i = 0; i < leftHitInfo.Count; i++) {
				if (rightHitInfo [i].collider == null) {
					return rightRays [i].direction;
				}
			}

			//Now check left
			for (int i = 0; i < leftHitInfo.Count; i++) {
				if (leftHitInfo [i].collider == null) {
					return leftRays [i].direction;
				}
			}
		} else {
			Debug.LogError ("Wrong direction");
		}

		// After a Left or Right search this finds nothing new, so it only returns something when
		// the direction was None.
		for (int i = 0; i < leftHitInfo.Count; i++) {
			//Back check
			if (leftHitInfo [i].collider == null) {
				return leftRays [i].direction;
			} else if (rightHitInfo [i].collider == null) {
				return rightRays [i].direction;
			}
		}



		return Vector3.zero;
	}
}
