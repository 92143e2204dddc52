/*
 * Builds patrol routes from the scene's waypoint markers of type Twaypoint and keeps a pool of
 * enemy objects under this object, one per route plus spares. InitializeAndFindEnemies must run
 * first to fill routes. InstantiateEnemiesIfNeeded then pairs enemiesAll[i] with routes[i],
 * reusing pooled enemies and instantiating the rest. It also tops the pool up to initialEnemyCount
 * with spares parked at restPosition. The bulk methods enable, show, hide, move or query the whole
 * pool; those marked Relevant touch only the first routes.Count entries, the ones holding a route.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

public class EnemyManager<TRoute, Twaypoint, Tbase> : Singleton<Tbase>, IDebugable, IEnemyManager<TRoute>
where Twaypoint : WaypointEnemy where TRoute : BaseRoute, new() where Tbase : MonoBehaviour
{
	
	private Transform tf;
	public Vector3 restPosition;
	public bool isDebugable;
	/// <summary>
	/// The identifier is the waypoint type's full name, so each closed generic manager reports a
	/// different one.
	/// </summary>
	private string identifier = typeof(Twaypoint).ToString();
	public GameObject enemyPrefab;
	public int initialEnemyCount;
	
	[SerializeField]
	private List<GameObject> enemiesAll = new List<GameObject>(5);
	[SerializeField]
	private List<Twaypoint> waypointEnemies = new List<Twaypoint>(15);
	[SerializeField]
	private List<TRoute> routes = new List<TRoute>(5);
	
	private string noName;
	
	#region Interface implementations
	
	public string Identifier {
		get { return identifier; }
	}
	
	public bool IsDebugable{
		get { return isDebugable; }
	}
	
	public List<GameObject> EnemiesAll {
		get { return enemiesAll; }
	}
	
	public List<TRoute> Routes {
		get { return routes; }
	}
	#endregion
	
	void Awake () {
		tf = transform;
		CacheSingletonWithSearch();
		// This name goes to spare, unrouted enemies; routed ones get the prefab name plus the
		// route ID instead.
		noName = enemyPrefab.name + " XX";
	}

	void Start () {
	}
	
	void FindAndCreateWaypoints(){
		waypointEnemies.Clear();
		routes.Clear();
		
		// Both lists were cleared above, so repeated calls rebuild the routes rather than
		// duplicating them.
		Twaypoint[] waypointEnemyArray = FindObjectsOfType(typeof(Twaypoint)) as Twaypoint[];
		
		waypointEnemies = new List<Twaypoint>(waypointEnemyArray);
		
		//! Extract individual routes
		
		//Find out how many different routes we need:
		List<int> enemyIDs = new List<int>();
		// Collects distinct enemyIDs in the order they are first met; that order becomes the route
		// index.
		for(int i = 0; i < waypointEnemies.Count; i++){
			if(!enemyIDs.Contains(waypointEnemies[i].enemyID)){
				enemyIDs.Add(waypointEnemies[i].enemyID);
			}
		}
		
		//Create a route for each enemy
		int numIndividualRoutes = enemyIDs.Count;
		for(int i = 0; i < numIndividualRoutes; i++){
			int enemyID = enemyIDs[i];
			List<Transform> waypoints = new List<Transform>();
			List<float> waits = new List<float>();
			
			//Extract waypoints with the same id as the route
			List<Twaypoint> infoWaypoints = new List<Twaypoint>();
			for(int j = 0; j < waypointEnemies.Count; j++){
				if(waypointEnemies[j].enemyID == enemyID){
					infoWaypoints.Add(waypointEnemies[j]);
				}
			}
			
			//Put all the waypoints in the correct order:
			for(int j = 0; j < infoWaypoints.Count; j++){
				for(int k = 0; k < infoWaypoints.Count; k++){
					if(infoWaypoints[k].waypointID == j){
						waypoints.Add(infoWaypoints[k].transform);
						waits.Add(infoWaypoints[k].waitForSeconds);
						break;
					}
				}
			}
			
			// GuardRoute needs one extra setting, taken from the first marker found for this
			// enemy, which is not necessarily waypoint 0.
			if(typeof(TRoute) == typeof(GuardRoute)){
				GuardRoute route = new GuardRoute();
				route.SetParameters(enemyID, waypoints, waits);
				WaypointGuard firstWaypoint = infoWaypoints[0] as WaypointGuard;
				route.moveHeadDuringStationary = firstWaypoint.moveHeadDuringStationary;
				routes.Add(route as TRoute);
			}
			else{
				TRoute route = new TRoute();
				route.SetParameters(enemyID, waypoints, waits);
				routes.Add(route);
			}
		}
	}
	
	Transform GetSpawnpoint (Twaypoint[] waypointEnemies, int enemyID) {
		foreach(Twaypoint waypointEnemy in waypointEnemies){
			if(waypointEnemy.enemyID == enemyID && waypointEnemy.waypointID == 0){
				return waypointEnemy.transform;
			}
		}
		Debug.LogError("A spawnpoint for enemyID " + enemyID + " could not be found");
		return null;
	}
	
	public void InstantiateEmptyEnemies (int count) {
		for(int i = 0; i < count; i++){
			
			GameObject enemy = Instantiate(enemyPrefab, restPosition, Quaternion.identity);
			enemy.name = noName;
			enemy.transform.parent = tf;
			enemy.GetComponent<IIdentificable>().ID = i + 1000;
			// Avoidance priority comes from the PriorityManager per waypoint type; the avoidance
			// type is overridden only when LevelSettings already exists.
			enemy.GetComponent<INavMeshAgent>().BaseAvoidancePriority = Singleton<PriorityManager>.Instance.GetPriority<Twaypoint>();
			if(Singleton<LevelSettings>.ExistsNoSearch){
				enemy.GetComponent<NavMeshAgent>().obstacleAvoidanceType = Singleton<LevelSettings>.Instance.GetAvoidanceType<Twaypoint>();
			}		
			RegisterEnemy(enemy);
		}
		
	}
	
	public TRoute GetInfoWaypoint (int id) {
		// Indexes by position in routes, not by the route's enemy ID.
		return routes[id];
	}
	
	public int GetRegisteredEnemyCount(){
		return enemiesAll.Count;
	}
	
	public int GetEnemyCount(){
		// Counts routes, not pooled objects; GetRegisteredEnemyCount gives the pool size.
		return routes.Count;
	}

	public void RegisterEnemy (GameObject guard) {
		enemiesAll.Add(guard);
	}
	
	#region Interface implementations
	
	public void MoveAllEnemiesToRestPosition () {	
		for(int i = 0; i < enemiesAll.Count; i++){
			enemiesAll[i].transform.position = restPosition;
		}
	}

	public void DisableAllEnemies () {
		for(int i = 0; i < enemiesAll.Count; i++){
		 	enemiesAll[i].GetComponent<IActivatable>().Enabled = false;
		}
	}

	public void EnableRelevantEnemies () {
		for(int i = 0; i < enemiesAll.Count; i++){
			// Only pool slots with a matching route are enabled; spares beyond routes.Count are
			// left as they are.
			if(i < routes.Count)
			 	enemiesAll[i].GetComponent<IActivatable>().Enabled = true;
		}
	}

	public void HideAllEnemies () {
		for(int i = 0; i < enemiesAll.Count; i++){
		 	enemiesAll[i].GetComponent<IHideable>().Hide();
		}
	}
	
	public void ShowRelevantEnemies () {
		for(int i = 0; i < enemiesAll.Count; i++){
			if(i < routes.Count)
			 	enemiesAll[i].GetComponent<IHideable>().Show();
		}
	}
	
	public void SetNoName () {
		for(int i = 0; i < enemiesAll.Count; i++){
			enemiesAll[i].name = noName;
		}
	}
	
	public void MoveToSpawnPoint () {
		for(int i = 0; i < enemiesAll.Count; i++){
			enemiesAll[i].GetComponent<IRespawnable>().MoveToSpawnPoint();
		}
	}
	
	public bool EnemiesExist () {
		return enemiesAll.Count > 0;
	}
	
	public bool AreEnemiesHidden () {
		bool allHidden = true;
		for(int i = 0; i < enemiesAll.Count; i++){
			// Starts true, so an empty pool reports hidden; a single enemy that is not hidden
			// makes the result false.
			allHidden &= enemiesAll[i].GetComponent<IVisibleState>().IsHidden;
		}
		return allHidden;
	}
	
	public bool AreEnemiesVisible () {
		bool allVisible = true;
		for(int i = 0; i < enemiesAll.Count; i++){
			allVisible &= enemiesAll[i].GetComponent<IVisibleState>().IsVisible;
		}
		return allVisible;
	}
	/// <summary>
	/// Ready only when no pooled enemy is enabled or still disabling; an empty pool counts as
	/// ready.
	/// </summary>
	public bool AreEnemiesReadyToReset () {
		{
			IActivatable activatable;
			for(int i = 0; i < enemiesAll.Count; i++){
				activatable = enemiesAll[i].GetComponent<IActivatable>();
				if(activatable.Enabled || activatable.IsDisabling){
					return false;
				}
			}
		}
		return true;
	}
	
	public void InstantiateEnemiesIfNeeded(){
		for(int i = 0; i < routes.Count; i++){
			TRoute infoWaypoint = routes[i];
			
			// The spawnpoint height is flattened to 0 and snapped to the NavMesh within 2 units.
			// If no point is found, the error is logged and the flattened position is used.
			Vector3 posSpawnpoint = infoWaypoint.GetSpawnpoint().position;
			posSpawnpoint.y = 0;
			
			NavMeshHit navMeshHit;
			if(NavMesh.SamplePosition(posSpawnpoint, out navMeshHit, 2f, NavMesh.AllAreas)){
				posSpawnpoint = navMeshHit.position;
			}	
			else{
				Debug.LogError("Could not sample position");
			}
			
			// Slot i is reused when the pool already has it, so route i is paired with pooled
			// enemy i.
			if(enemiesAll.Count > i){
				enemiesAll[i].name = enemyPrefab.name + routes[i].ID;
				enemiesAll[i].GetComponent<IIdentificable>().ID = routes[i].ID;
				enemiesAll[i].GetComponent<IRoute<TRoute>>().Route = routes[i];
				
				enemiesAll[i].transform.position = posSpawnpoint;
				IRotateToMatchSpawn irotate = enemiesAll[i].GetComponent<IRotateToMatchSpawn>();
				if(irotate != null){
					// Enemies that can match their spawn point rotate themselves; others copy the
					// spawnpoint's rotation.
					irotate.RotateToMatchSpawnPoint();
				}
				else{
					enemiesAll[i].transform.rotation = infoWaypoint.GetSpawnpoint().rotation;
				}
				if(Singleton<LevelSettings>.ExistsNoSearch){
					enemiesAll[i].GetComponent<NavMeshAgent>().obstacleAvoidanceType = Singleton<LevelSettings>.Instance.GetAvoidanceType<Twaypoint>();
				}
			}
			else{
				// New enemies take the spawnpoint rotation on creation and are registered at the
				// end, so the pool grows in route order.
				GameObject enemy = Instantiate(enemyPrefab, posSpawnpoint, infoWaypoint.GetSpawnpoint().rotation);
				IRotateToMatchSpawn irotate = enemy.GetComponent<IRotateToMatchSpawn>();
				enemy.name = enemyPrefab.name + infoWaypoint.ID;
				enemy.transform.parent = tf;
				enemy.GetComponent<IIdentificable>().ID = infoWaypoint.ID;
				enemy.GetComponent<IRoute<TRoute>>().Route = infoWaypoint;
				enemy.GetComponent<INavMeshAgent>().BaseAvoidancePriority = Singleton<PriorityManager>.Instance.GetPriority<Twaypoint>();
				if(Singleton<LevelSettings>.ExistsNoSearch){
					enemy.GetComponent<NavMeshAgent>().obstacleAvoidanceType = Singleton<LevelSettings>.Instance.GetAvoidanceType<Twaypoint>();
				}
				if(irotate != null){
					irotate.RotateToMatchSpawnPoint();
				}
				RegisterEnemy(enemy);
			}
		}
		//Fill up with spare enemies up to the initial enemy count
		InstantiateEmptyEnemies(initialEnemyCount - enemiesAll.Count);
	}
	
	public void InitializeAndFindEnemies () {
		
		FindAndCreateWaypoints();
	}

	#endregion
	#region Interface implementations

	public void Reset () {
		// Forgets routes and markers but keeps the pooled enemies for reuse.
		routes.Clear();
		waypointEnemies.Clear();
	}	
	#endregion
}
