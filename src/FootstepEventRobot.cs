/*
 * Plays footstep sounds at set points in one named animator state on the default layer. Each entry
 * in playEventAt is a fraction of one loop of that state, and each entry fires once per loop. The
 * whole-number part of normalizedTime counts the loops, and when it changes, every played flag is
 * reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class FootstepEventRobot : MonoBehaviour
{
	private Animator animator;
	private AnimatorStateInfo animatorStateInfo;
	public AudioRobot audioRobot;
	[Range(0f,1f)]
	public float[] playEventAt;
	/// <summary>
	/// Holds one flag per playEventAt entry. The list is sized once, in Awake.
	/// </summary>
	private List<bool> played = new List<bool>();
	/// <summary>
	/// A value of -1 marks that the state was not playing, so entering the state clears the flags.
	/// </summary>
	private int timeInt = -1;
	private float timeDecimal;
	public string animatorState;
	private int shortNameHash;
	
	void Awake ()
	{
		animator = GetComponent<Animator>();
		for (int i = 0; i < playEventAt.Length; i++)
		{
			played.Add(false);
		}
		shortNameHash = Animator.StringToHash(animatorState);
	}
	
	void Update ()
	{
		if (!animator.IsHealthy())
			return;
		
		animatorStateInfo = animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT);
		if (animatorStateInfo.shortNameHash == shortNameHash)
		{
			// Example: at normalizedTime 2.3, timeInt is 2 and the fraction is 0.3, so an event at
			// 0.25 fires once. At 3.0 timeInt becomes 3, the flags reset, and the event fires
			// again once the time passes 3.25.
			if (timeInt != (int)animatorStateInfo.normalizedTime)
			{
				for (int i = 0; i < played.Count; i++)
				{
					played[i] = false;
				}
			}
			
			timeInt = (int)animatorStateInfo.normalizedTime;
			timeDecimal = animatorStateInfo.normalizedTime % 1;
			for (int i = 0; i < playEventAt.Length; i++)
			{
				// The test is strictly greater than, so an event set at 0 fires on the first frame
				// whose fraction is above 0.
				if (timeDecimal > playEventAt[i] && !played[i])
				{
					played[i] = true;
					PlayEvent();
				}
			}
		}
		else
		{
			timeInt = -1;
		}
	}
	
	
	private void PlayEvent ()
	{
		// A missing AudioRobot makes each event silent.
		if (audioRobot != null)
		{
			audioRobot.PlayFootstep();
		}
	}
}
