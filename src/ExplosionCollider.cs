/*
 * Grows a sphere trigger from radius 0 to size over growTime each time it is enabled, then
 * disables itself. When CanMurderNinja is set, objects caught in it may be killed through their
 * parent's IKillable. Other bombs are exploded in turn with killing allowed, and guard-tagged
 * objects are stunned.
 */
using System.Collections;
using UnityEngine;

public class ExplosionCollider : MonoBehaviour, IEnablable, IMurderer {
	
	public float size;
	public float growTime;
	public KillType killType; 
	
	public bool Enabled {
		get { return enabled; }
		set { enabled = value; }
	}
	
	private SphereCollider sphereCollider;
	private Transform murderer;
	private bool canMurderNinja = false;
	public Transform Murderer { set { murderer = value; } }
	public bool CanMurderNinja {set { canMurderNinja = value; }}
	private IIdentificable murdererIdentificable;
	public IIdentificable MurdererIdentificable { set {murdererIdentificable = value;}}
	
	private const string guardTag = "guard";
	
	void Awake(){
		sphereCollider = GetComponent<SphereCollider>();
		// Defaults the murderer and its identity to the parent bomb unless they were assigned before
		// Awake; a root object blames itself.
		if(transform.parent && murderer == null)
			murderer = transform.parent.transform;
		else if(murderer == null)
			murderer = transform;
		if(murdererIdentificable == null)
			murdererIdentificable = murderer.GetComponent<IIdentificable>();
	}
	
	
	void OnEnable () {
		// The radius starts at 0 each time, so the blast always begins at the bomb.
		sphereCollider.radius = 0;
		sphereCollider.enabled = true;
		StartCoroutine(GrowCollider());
	}
	
	void OnDisable () {
		StopAllCoroutines();
		
		if(sphereCollider != null){
			sphereCollider.enabled = false;
			sphereCollider.radius = 0;
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(!Enabled)
			return;
		if(canMurderNinja){
			IKillable iKillable = null; 
			if(other.transform.parent)
				iKillable = other.transform.parent.GetComponent<IKillable>();
			if(iKillable != null){
				iKillable.Kill(murderer, killType, murdererIdentificable);
			}
		}	
		//Cascading activation of other bombs in the area	
		IExplodable iExplodable = other.GetComponent<IExplodable>();
		if(iExplodable != null){
			iExplodable.Explode(true);
		}
		//Stunning the guard!!
		if(other.CompareTag(guardTag)){
			IStun iStun = other.GetComponent<IStun>();
			if(iStun != null){
				iStun.Stun();
			}
		}
	}
	
	IEnumerator GrowCollider () {
		float elapsedTime = 0;
		
		while(true){
			// Lerp clamps its factor, so the radius never exceeds size. Example: size 4 and
			// growTime 0.5 give radius 2 after 0.25 s.
			sphereCollider.radius = Mathf.Lerp( 0, size, elapsedTime / growTime	);		
			
			if(elapsedTime >= growTime){
				break;
			}
			
			elapsedTime += Time.deltaTime;
			yield return null;
		}
		
		// Snaps to the full size whatever the last frame's time step was. Disabling then shrinks
		// the collider back to 0 in OnDisable.
		sphereCollider.radius = Mathf.Lerp( 0, size, 1);
		
		Enabled = false;
	}
}
