/*
 * Turns a set of trail renderers on at full trailTime when enabled. When disabled, it shrinks
 * their length over about disableTime before switching them off.
 */
using UnityEngine;
using System.Collections;

public class TrailMinion : BaseBehaviour, ITrail {
	
	#region Serialized fields
	
	public TrailRenderer[] trails;
	public float trailTime;
	public float disableTime;
	
	#endregion
	
	#region Private fields
	private IEnumerator fadeOutTrailsIEnumerator;
	#endregion
	#region Enablable implementation
	
	public bool Enabled
	{
		get
		{
			return enabled;
		}
		set
		{
			enabled = value;
		}
	}
	
	#endregion
	#region Main methods
	
	private void Awake()
	{	
	}
	
    private void OnEnable()
    {
	    // Stops a fade still running from the last disable, so a quick re-enable keeps the trails.
	    StopAllCoroutines();
        for (int i = 0; i < trails.Length; i++)
        {
	        trails[i].time = trailTime;
            trails[i].enabled = true;
        }        
	}

	private void OnDisable()
    {
        // A coroutine cannot start on an inactive GameObject, so the fade runs only when the
        // component alone is disabled.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(FadeOutTrailsRoutine(disableTime));
        }
	}
	
	private IEnumerator FadeOutTrailsRoutine(float disableTime)
	{
		float cnt = disableTime;
		float time = 0;
		while(cnt >= 0)
		{
			cnt -= Time.deltaTime;
			time = Mathm.SlerpHigh(0, disableTime, cnt);
			time *= disableTime;
			for (int i = 0; i < trails.Length; i++)
			{
				trails[i].time = time;
			}
			yield return null;
		}
		
		// After the fade the renderers stay off until the next OnEnable.
		for (int i = 0; i < trails.Length; i++)
		{
			trails[i].enabled = false;
		}
	}
	
	#endregion
}
