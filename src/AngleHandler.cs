using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The angles of the legacy wheel's spots, one a registered head. Positions count the spots in
/// order of angle, smallest first; a head turned on the wheel settles in the spot nearest its angle.
/// </summary>
public class AngleHandler : Singleton<AngleHandler>
{
	/// <summary>
	/// A release whose last drag step is shorter than this (in head sizes) keeps the head in its
	/// spot.
	/// </summary>
	public float minimumDelta = 0.05f;

	private List<float> angles = new List<float>(3);

	private void Awake()
	{
		CacheSingleton(this);
	}

	public void Add(float angle)
	{
		angles.Add(angle);
		angles.Sort();
	}

	/// <summary>
	/// The smallest and largest spot angle, the limits a head may be turned between.
	/// </summary>
	public Vector2 GetRange()
	{
		return new Vector2(angles[0], angles[angles.Count - 1]);
	}

	public int GetPosition(float currentAngle, int currentPosition, Vector2 normalizedDelta)
	{
		if (normalizedDelta.magnitude < minimumDelta)
		{
			return currentPosition;
		}
		int nearest = 0;
		for (int i = 1; i < angles.Count; i++)
		{
			if (Mathf.Abs(Mathf.DeltaAngle(currentAngle, angles[i])) < Mathf.Abs(Mathf.DeltaAngle(currentAngle, angles[nearest])))
			{
				nearest = i;
			}
		}
		return nearest;
	}
}
