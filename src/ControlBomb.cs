using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Switches a bomb on and off, and brings it back after its blast: respawnTime seconds after it
/// exploded the bomb rebuilds at its spawnpoint and roams its route again.
/// </summary>
[SelectionBase]
public class ControlBomb : MonoBehaviour, IActivatable, IIdentificable {
	[SerializeField]
	[ShowOnly]
	private int id;

	public float respawnTime = 3f;

	private NavMeshAgent navMeshAgent;
	private NavMeshAgentBomb navMeshAgentBomb;
	private PatrolBomb patrolBomb;
	private DetectionBomb detectionBomb;
	private ExplosionBomb explosionBomb;
	private IRespawnable iRespawnable;
	private float explodedTime;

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
		navMeshAgentBomb = GetComponent<NavMeshAgentBomb>();
		patrolBomb = GetComponent<PatrolBomb>();
		detectionBomb = GetComponent<DetectionBomb>();
		explosionBomb = GetComponent<ExplosionBomb>();
		iRespawnable = GetComponent<IRespawnable>();
	}

	void OnEnable() {
		navMeshAgent.enabled = true;
		detectionBomb.Enabled = true;
		patrolBomb.Enabled = true;
		explodedTime = 0f;
	}

	void Update() {
		if (!explosionBomb.IsExploding)
			return;

		explodedTime += Time.deltaTime;
		if (explodedTime >= respawnTime) {
			explodedTime = 0f;
			Respawn();
		}
	}

	void OnDisable() {
		if (!gameObject.activeInHierarchy)
			return;

		navMeshAgentBomb.ClearEvents();
		navMeshAgentBomb.Stop();
		patrolBomb.Enabled = false;
		detectionBomb.Enabled = false;
		explosionBomb.Rebuild();
	}

	/// <summary>
	/// The blast is over: the bomb is whole again at its spawnpoint and sets off on its route from
	/// waypoint 1.
	/// </summary>
	void Respawn() {
		explosionBomb.Rebuild();
		iRespawnable.MoveToSpawnPoint();
		patrolBomb.Reset();
		patrolBomb.Enabled = true;
	}
}
