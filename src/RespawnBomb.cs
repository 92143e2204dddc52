/*
 * Warps a bomb's agent to its route spawnpoint, flattened to height 0 and snapped to the NavMesh
 * within 2 units, or to the flattened point when no NavMesh point is found.
 */
using UnityEngine;
using UnityEngine.AI;
using PathologicalGames;

public class RespawnBomb : MonoBehaviour, IRespawnable {
	
	private NavMeshAgent navMeshAgent;
	private IRoute<BaseRoute> iRoute;
	
	void Awake () {
		tf = transform;
		navMeshAgent = GetComponent<NavMeshAgent>();
		iRoute = GetComponent<IRoute<BaseRoute>>();
	}

	private Transform tf;

	public void MoveToSpawnPoint () {
		if(tf != null && iRoute.Route.GetSpawnpoint() != null){
			Vector3 posSpawnpoint = iRoute.Route.GetSpawnpoint().position;
			posSpawnpoint.y = 0;
			NavMeshHit navMeshHit;
			if(NavMesh.SamplePosition(posSpawnpoint, out navMeshHit, 2f, NavMesh.AllAreas)){
				navMeshAgent.Warp(navMeshHit.position);
			}
			else{
				navMeshAgent.Warp(posSpawnpoint);
			}
		}
	}
}
