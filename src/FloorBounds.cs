/*
 * Keeps a marker transform on the nearest ground-level point to a target within a four-corner area
 * on the XZ plane. Each Update flattens the corner and target positions to (x, z) and tests
 * whether the target lies inside. If it does, the target's x and z are copied to the marker; if
 * not, the marker is clamped onto an edge that starts at the nearest corner.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloorBounds : MonoBehaviour {
	public Transform topLeft, topRight, bottomRight, bottomLeft;
	public Transform target, closestPoint;
	public bool isInside;
	public List<Vector2> corners;

	public int closest0, closest1;
	
	public Vector3 pointOnLineDebug;
	public float projMagnitude;
	public float distance;
	public float dot0, dot1;

	void Awake ()
	{
	
	}

	void Start () {
	}

	void OnEnable ()
	{
	}

	void Update () {
		if(!target) return;

		Vector2 p = new Vector2(topLeft.position.x,topLeft.position.z),
				q = new Vector2(topRight.position.x,topRight.position.z),
				r = new Vector2(bottomRight.position.x,bottomRight.position.z),
				s = new Vector2(bottomLeft.position.x,bottomLeft.position.z);
		Vector2 t = new Vector2(target.position.x,target.position.z);

		// corners is filled once from the first frame's positions, so later movement of the corner
		// transforms changes the inside test but not the edge search.
		if(corners.Count == 0)
		{
			corners = new List<Vector2>(4);
			corners.Add(p);
			corners.Add(q);
			corners.Add(r);
			corners.Add(s);
		}

		float dot0 = Vector2.Dot(p-t, p-q),
			  dot1 = Vector2.Dot(p-q, p-q),
			  dot2 = Vector2.Dot(p-t, p-s),
			  dot3 = Vector2.Dot(p-s, p-s),
			  dot4 = Vector2.Dot(p-t, p-q),
			  dot5 = Vector2.Dot(q-t, p-q);

		// Strict comparisons make points on an edge count as outside. Example with p=(0,0),
		// q=(10,0), s=(0,10), t=(3,4): dot0=30 and dot2=40 both lie between 0 and 100, so the
		// target is inside.
		isInside = 0 < dot0 && dot0 < dot1 &&
			 		   0 < dot2 && dot2 < dot3;

		if(!isInside)
		{
			// These locals shadow the closestPoint Transform field, which is why the marker is
			// reached as this.closestPoint.
			Vector2 closestPoint = Vector2.zero, closestPoint2 = Vector2.zero;

			// Pass 0 finds the nearest corner, pass 1 the other corner along whose edge from it the
			// target reaches furthest; the edge between them is used to clamp the target.
			for(int i = 0; i < 2; i++)
			{
				float length;
				float minLength = float.PositiveInfinity;
				
				for(int j = 0; j < corners.Count; j++)
				{
					// Pass 1 scores each corner by minus the target's reach along the unit
					// direction from the nearest corner, so the lowest score is the corner the
					// target leans toward.
					length = i == 0 ? Vector2.SqrMagnitude(t-corners[j]) : -Vector2.Dot(t-closestPoint, (corners[j]-closestPoint).normalized);

					if( length < minLength)
					{
						if(i == 0)
						{
							minLength = length;
							closestPoint = corners[j];
							closest0 = j;
						}
						else if(i == 1 && j != closest0)
						{
							minLength = length;
							closestPoint2 = corners[j];
							closest1 = j;
						}
					}
				}

				Vector3 pointOnLine = Vector3.zero;
				Vector3 proj = Vector3.Project(t-closestPoint, (closestPoint2 - closestPoint).normalized);
				projMagnitude = proj.magnitude;
				distance = Vector2.Distance(closestPoint,closestPoint2);
				this.dot0 = Vector2.Dot(closestPoint2-closestPoint, t-closestPoint);
				// Example with corners (0,0),(10,0),(10,10),(0,10) and t=(4,-3): the nearest
				// corner is (0,0) at squared distance 25. Pass 1 picks (10,0) with score -4, the
				// projection is (4,0), and the marker goes to (4, 0, 0).
				if(this.dot0 <= 0)
				{
					pointOnLine = closestPoint;
				}
				else
				{
					pointOnLine = (Vector3)closestPoint + proj;
				}

				pointOnLineDebug = pointOnLine;
				
				// The Vector2 y component holds world z, so it maps back to the z axis, with
				// height fixed at 0.
				this.closestPoint.position = new Vector3(pointOnLine.x,0,pointOnLine.y);
			}
		}
		else
		{
			this.closestPoint.position = new Vector3(target.position.x,0,target.position.z);
		}
	}

	void OnDrawGizmos ()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(topLeft.position,topRight.position);
		Gizmos.DrawLine(topRight.position,bottomRight.position);
		Gizmos.DrawLine(bottomRight.position,bottomLeft.position);
		Gizmos.DrawLine(bottomLeft.position,topLeft.position);
	}

	void OnDisable ()
	{
	}
}
