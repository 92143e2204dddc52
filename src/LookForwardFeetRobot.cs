/*
 * Aims the feet constraint one unit along this transform's forward axis at enable time. After that
 * it only keeps the speed in sync; the aim point is never moved again.
 */
using UnityEngine;
using PathologicalGames;

public class LookForwardFeetRobot : MonoBehaviour
{
	private Transform tf;
	public SmoothLookAtConstraint feet;	
	
	public float speed;
	
	void Awake ()
	{
		tf = transform;
	}
	
	void OnEnable ()
	{
		feet.speed = speed;
		feet.enabled = true;
		feet.position = tf.position + tf.forward;
	}
	
	void Update ()
	{
		feet.speed = speed;
	}
	
	void OnDisable ()
	{
		feet.SafeDisable();
	}
}
