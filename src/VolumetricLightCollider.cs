/*
 * Acts as a light-cone trigger. When a collider enters, its IDetectable and ITargetable are looked
 * up once and cached. A linecast from raycastStart to the target then checks for anything on
 * blockingMask in between. If the line is clear and the target is detectable, the target goes to
 * the root's ISpot or INotice according to detectionType.
 */
using UnityEngine;
using System.Collections.Generic;

public class VolumetricLightCollider : BaseBehaviour
{
	private ISpot iSpot;
	private INotice iNotice;
	private Dictionary<Collider, IDetectable> ninjaDetectables;
	private Dictionary<Collider, ITargetable> ninjaTargets;
	private Dictionary<Collider, Transform> ninjaTargetTransforms;
	public DetectionType detectionType;
	public LayerMask blockingMask;
	public float raycastYOffset;
	public Transform root;
	public Transform raycastStart;

	public enum DetectionType
	{
		Spot,
		Notice
	}

	private void Awake ()
	{
		iSpot = root.GetComponent<ISpot> ();
		iNotice = root.GetComponent<INotice> ();
		ninjaDetectables = new Dictionary<Collider, IDetectable> (6);
		ninjaTargets = new Dictionary<Collider, ITargetable> (6);
		ninjaTargetTransforms = new Dictionary<Collider, Transform> (6);
	}

	private void OnTriggerEnter (Collider other)
	{
		// The three dictionaries share keys. Colliders missing either component are cached with
		// null entries, so GetComponent runs only once per collider.
		if (!ninjaDetectables.ContainsKey (other)) {
			var detectable = other.transform.GetComponent<IDetectable> ();
			var targetable = other.transform.GetComponent<ITargetable> ();
			if (detectable == null || targetable == null) {
				ninjaDetectables.Add (other, null);
				ninjaTargets.Add (other, null);
				ninjaTargetTransforms.Add (other, null);
			} else {
				// The cached transform comes from GetTarget, not from the collider itself.
				var transform = targetable.GetTarget ().transform;
				ninjaDetectables.Add (other, detectable);
				ninjaTargets.Add (other, targetable);
				ninjaTargetTransforms.Add (other, transform);
			}
		}
		if (ninjaDetectables [other] == null) {
			return;
		}
		if (!IsNinjaVisible (ninjaTargetTransforms [other].position)) {
			return;
		}
		if (ninjaDetectables [other].IsDetectable) {
			switch (detectionType) {
			case DetectionType.Spot:
				iSpot.AddTarget (ninjaTargetTransforms [other]);
				break;
			case DetectionType.Notice:
				iNotice.AddPosition (ninjaTargetTransforms [other], ninjaTargetTransforms [other].position, true);
				break;
			}
		}
	}

	private bool IsNinjaVisible (Vector3 ninjaPosition)
	{
		var start = raycastStart.position;
		var end = ninjaPosition;
		// Both ends are raised by the same offset; with an offset of 1, a start at y 0 and a
		// target at y 2 are tested from y 1 to y 3.
		start.y += raycastYOffset;
		end.y += raycastYOffset;
		return !Physics.Linecast (start, end, blockingMask);
	}
}
