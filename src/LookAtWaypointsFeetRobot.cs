/*
 * Turns the feet constraint toward where the agent is heading. It aims at a point one velocity
 * vector ahead of this transform, and reapplies the speed every frame. When the agent is standing
 * still, the point equals the transform's own position.
 */
using UnityEngine;
using UnityEngine.AI;
using PathologicalGames;

public class LookAtWaypointsFeetRobot : MonoBehaviour
{
	private NavMeshAgent navMeshAgent;
	private NavMeshAgentRobot navMeshAgentRobot;
	private Transform tf;
	public SmoothLookAtConstraint feet;	
	
	public float speed;
	
	void Awake ()
	{
		navMeshAgent = GetComponent<NavMeshAgent>();
		navMeshAgentRobot = GetComponent<NavMeshAgentRobot>();
		
		tf = transform;
	}
	
	void OnEnable ()
	{
		feet.speed = speed;
		feet.enabled = true;
	}
	
	void Update ()
	{
		feet.speed = speed;
		feet.position = tf.position + navMeshAgent.velocity;
	}
	
	void OnDisable ()
	{
		feet.SafeDisable();
	}
}
