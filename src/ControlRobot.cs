using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Switches a robot on and off: on, it patrols its route with its feet and head following the way,
/// sweeps its lasers and watches for ninjas; off, every state it was in stops where it stands.
/// </summary>
[SelectionBase]
public class ControlRobot : MonoBehaviour, IActivatable, IIdentificable {
	[SerializeField]
	[ShowOnly]
	private int id;

	private NavMeshAgent navMeshAgent;
	private NavMeshAgentRobot navMeshAgentRobot;
	private PatrolRobot patrolRobot;
	private DetectionRobot detectionRobot;
	private SpotRobot spotRobot;
	private NoticeRobot noticeRobot;
	private CocoonRobot cocoonRobot;
	private LaserVisualRobot laserVisualRobot;
	private LookAtWaypointsFeetRobot lookAtWaypointsFeetRobot;
	private LookAtWaypointsHeadRobot lookAtWaypointsHeadRobot;
	private Aimable aimable;

	#region Interface implementations

	public bool Enabled {
		get { return enabled; }
		set { enabled = value; }
	}

	public bool IsDisabling {
		get { return false; }
	}

	public int ID {
		get { return id; }
		set { id = value; }
	}
	#endregion

	void Awake() {
		navMeshAgent = GetComponent<NavMeshAgent>();
		navMeshAgentRobot = GetComponent<NavMeshAgentRobot>();
		patrolRobot = GetComponent<PatrolRobot>();
		detectionRobot = GetComponent<DetectionRobot>();
		spotRobot = GetComponent<SpotRobot>();
		noticeRobot = GetComponent<NoticeRobot>();
		cocoonRobot = GetComponent<CocoonRobot>();
		laserVisualRobot = GetComponent<LaserVisualRobot>();
		lookAtWaypointsFeetRobot = GetComponent<LookAtWaypointsFeetRobot>();
		lookAtWaypointsHeadRobot = GetComponent<LookAtWaypointsHeadRobot>();
		aimable = GetComponent<Aimable>();
	}

	void OnEnable() {
		navMeshAgent.enabled = true;
		laserVisualRobot.enabled = true;
		lookAtWaypointsFeetRobot.enabled = true;
		lookAtWaypointsHeadRobot.enabled = true;
		detectionRobot.enabled = true;
		aimable.enabled = true;
		patrolRobot.Enabled = true;
	}

	void OnDisable() {
		if (!gameObject.activeInHierarchy)
			return;

		// The states read Enabled as false from here on, so none of them hands back to patrol.
		spotRobot.enabled = false;
		noticeRobot.enabled = false;
		cocoonRobot.enabled = false;
		patrolRobot.Enabled = false;
		navMeshAgentRobot.Stop();
		detectionRobot.enabled = false;
		detectionRobot.Reset();
		lookAtWaypointsFeetRobot.enabled = false;
		lookAtWaypointsHeadRobot.enabled = false;
		laserVisualRobot.enabled = false;
		aimable.enabled = false;
	}
}
