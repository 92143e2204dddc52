/*
 * Makes the head glance at a point behind the feet and off to one side. A new point is picked when
 * the component is enabled, at random intervals driven by frameSkip, and at once whenever the
 * agent's steering target moves. Each new pick plays a servo sound. With forceFlipSide set, the
 * side offset alternates from one pick to the next.
 */
using UnityEngine;
using UnityEngine.AI;
using PathologicalGames;

public class LookAtWaypointsHeadRobot : MonoBehaviour, IForceUpdateTarget, IForceLookForward
{
	private NavMeshAgent navMeshAgent;
	private AudioRobot audioRobot;
	
	[Header("References")]
	public Transform feet;
	public SmoothLookAtConstraint head;
	public SmoothLookAtConstraint upperHead;
	[Header("Settings")]
	[Tooltip("Look at speed")]
	public float speed;
	[Tooltip("Allways look to the other side")]
	public bool forceFlipSide;
	private Vector3 currentSteeringTarget;
	public MinMax updateFrequencyRange;
	public FrameSkip frameSkip;
	public float targetLength;
	public MinMax targetOffset;
	
	[Header("Debug")]
	[SerializeField]
	[ShowOnly]
	private int lastSign = 1;
	private Vector3 target;
	
	void Awake ()
	{
		navMeshAgent = GetComponent<NavMeshAgent>();
		audioRobot = GetComponentInChildren<AudioRobot>();
	}
	
	void OnEnable ()
	{
		head.noTargetMode = UnityConstraints.NO_TARGET_OPTIONS.RESET_5D;
		UpdateTarget();
		head.enabled = true;
	}
	
	void Update ()
	{
		CheckTarget();
		
		if (frameSkip.IsTargetReached(Time.deltaTime))
		{
			UpdateTarget();
			// After each timed pick, the next interval is drawn at random from
			// updateFrequencyRange.
			frameSkip.SetUpdateFrequency(Random.Range(updateFrequencyRange.min, updateFrequencyRange.max));
		}
	}
	
	void OnDisable ()
	{
		head.enabled = false;
	}
	
	void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(target, 1f);
	}
	
	private void CheckTarget ()
	{
		// A change in the steering target, beyond a tolerance of 0.01, triggers a new pick
		// straight away.
		if (!Mathm.Approx(currentSteeringTarget, navMeshAgent.steeringTarget, 0.01f))
		{
			currentSteeringTarget = navMeshAgent.steeringTarget;
			ForceUpdateTarget();
		}
	}
	
	private void UpdateTarget ()
	{
		head.enabled = true;
		Vector3 result = Vector3.zero;
		Vector3 sideOffset = Vector3.zero;
		float offset = 0f;
		
		sideOffset = Vector3.zero;
		if (forceFlipSide)
		{
			offset = Mathm.RandomExclusiveRange(targetOffset, lastSign);
			lastSign = lastSign * -1;
		}
		else
		{
			offset = Mathm.RandomExclusiveRange(targetOffset);
		}
		head.speed = speed;
		// Example: feet at the origin facing +z, targetLength 5 and offset 2 give (0,0,-5). Adding
		// the side offset then gives (-2,0,-5). The height is zeroed before the side offset is
		// added.
		result = feet.position + (-feet.forward) * targetLength;
		sideOffset = -feet.right * offset;
		result.y = 0f;
		result += sideOffset;
		
		// audioRobot is not null-checked here, so an AudioRobot child is required.
		audioRobot.PlayServoOneShot();
		head.position = result;
		target = result;
	}
	
	public void ForceUpdateTarget ()
	{
		UpdateTarget();
	}
	
	public void ForceLookForward ()
	{
		// Snaps the head to the feet's rotation, and the upper head to its rest rotation, at once
		// with no smoothing.
		head.transform.rotation = feet.rotation;
		if (upperHead != null)
		{
			upperHead.transform.localRotation = Quaternion.identity;
		}
	}
}
