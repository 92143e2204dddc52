/*
 * Singleton component holding a public time value and a private counter.
 */
using UnityEngine;

public class BlurControl :Singleton<BlurControl>
{
	public float time;
	float cnt;
}
