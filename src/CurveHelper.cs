/*
 * Holds animation curves assigned in the inspector and registers itself as the shared singleton on
 * Awake.
 */
using UnityEngine;

public class CurveHelper : Singleton<CurveHelper>
{
	public AnimationCurve easeInEaseOut;
	public AnimationCurve bigEaseInSmallEaseOut;
	public AnimationCurve sCurve;
	public AnimationCurve bigInOutFastMid;

	void Awake()
	{
		CacheSingleton(this);
	}
}
