/*
 * Fires noiseMinion.AllowNoise at set fractions of each loop of the listed animator states on the
 * default layer, once per fraction per loop. Awake builds one played flag per fraction and hashes
 * the state names for comparison.
 */
using UnityEngine;
using System.Collections.Generic;

public class FootstepEventNinja : MonoBehaviour
{
	public NoiseMinion noiseMinion;
	[Range(0, 1)] public float[] playEventAt;
	
	private Animator animator;
	private AnimatorStateInfo animatorStateInfo;
	private float timeDecimal;
	public string[] animatorStates;
	private List<bool> played = new List<bool>(3);
	private int timeInt = -1;
	private List<int> shortNameHashes = new List<int>(3);
	
	void Awake()
	{
		animator = GetComponent<Animator>();
		
		for(int i = 0; i < playEventAt.Length; i++)
		{
			played.Add(false);
		}
		
		for(int i = 0; i < animatorStates.Length; i++)
		{
			shortNameHashes.Add(Animator.StringToHash(animatorStates[i]));
		}
	}
	
	void Update()
	{
		if(!animator || !animator.enabled)
			return;
		
		animatorStateInfo = animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT);
		
		if(IsState())
		{
			// The integer part of normalizedTime counts completed loops, and when it changes every
			// flag clears. For example, with fractions {0.2, 0.7}, the first fires at 1.25, the
			// second at 1.75, and both rearm at 2.1.
			if(timeInt != (int)animatorStateInfo.normalizedTime)
			{
				for(int i = 0; i < played.Count; i++)
				{
					played[i] = false;
				}	
			}
			
			timeInt = (int)animatorStateInfo.normalizedTime;
			timeDecimal = animatorStateInfo.normalizedTime % 1;
			
			for(int i = 0; i < playEventAt.Length; i++)
			{ 
				if(timeDecimal > playEventAt[i] && played[i] == false)
				{
					played[i] = true;
					PlayEvent();
				}
			}
		}
		else
		{
			// Setting -1 makes re-entering a listed state clear the flags on its first frame,
			// since normalizedTime there truncates to 0 or more.
			timeInt = -1;
		}
	}
	
	bool IsState()
	{
		for(int i = 0; i < shortNameHashes.Count; i++)
		{
			if(animatorStateInfo.shortNameHash == shortNameHashes[i])
				return true;
		}
		return false;
	}
	
	void PlayEvent()
	{
		noiseMinion.AllowNoise();
	}
}
