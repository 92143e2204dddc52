/*
 * Plays a bomb's explosion as the enabled state of this component. Explode turns it on, and
 * OnEnable stops movement, hides the bomb's renderers, plays the particles, shakes the camera and
 * arms the growing ExplosionCollider. Rebuild turns it off again, which restores renderers and
 * colliders.
 */
using UnityEngine;

public class ExplosionBomb : BaseBehaviour, IExplodable {
	
	private NavMeshAgentBomb navMeshAgentBomb;
	private IActivatable iActivatable;
	private Collider baseCollider;
	private ExplosionCollider explosionBombCollider;
	public Collider[] colliders;
	private Animator animator;
	private AudioBomb audioBomb;
	private PatrolBomb patrolBomb;
	public ParticleSystem parSystem;
	
	private bool canMurderNinja;
	
	
	/// <summary>
	/// Exploding simply means this component is enabled, so other scripts read the blast state from
	/// it.
	/// </summary>
	public bool IsExploding{
		get{ return enabled; }
	}
	void Awake(){
		CacheMeshRenderers();
		CacheSpriteRenderers();
		
		navMeshAgentBomb = GetComponent<NavMeshAgentBomb>();
		explosionBombCollider = GetComponentInChildren<ExplosionCollider>();
		
		iActivatable = GetComponent<IActivatable>();
		animator = GetComponentInChildren<Animator>();
		audioBomb = GetComponentInChildren<AudioBomb>();
		baseCollider = GetComponent<Collider>();
		patrolBomb = GetComponent<PatrolBomb>();
	}
	
	void OnEnable(){
		
		// Events are cleared before Stop. Stop raises OnBraking, and disabling schedules
		// OnReachedDestination, which would otherwise reach the patrol and send the bomb on.
		navMeshAgentBomb.ClearEvents();
		navMeshAgentBomb.Stop();
		patrolBomb.enabled = false;
		
		DisableMeshRenderers();
		DisableSpriteRenderers();
		
		parSystem.Clear(true);
		//Ensure that the explosion particle system is in full effect as soon as making the explosion noise and camera shake,
		//Simulate the last tiny bit of the particle system
		parSystem.Simulate(0.0001f, true, true); 
		
		parSystem.Play(true);
		
		Singleton<MasterCamera>.Instance.Shake();
		
		// This must be set before the collider is enabled, because its trigger checks read it.
		explosionBombCollider.CanMurderNinja = canMurderNinja;
		explosionBombCollider.Enabled = true;
		audioBomb.PlayExplosionSound();
		audioBomb.StopMovementSound();
		
		Singleton<DoorManager>.Instance.ExitStepperTrigger(baseCollider);
		
		SetColliderState(false);
	}
	
	void OnDisable(){
		
		// Skipped when the whole object is being deactivated.
		if(gameObject.activeInHierarchy){
			EnableMeshRenderers();
			EnableSpriteRenderers();
			SetColliderState(true);
			
			StopAllCoroutines();
		}
	}
	
	void SetColliderState(bool enabled)
	{
		for(int i = 0; i < colliders.Length; i++)
		{
			if(colliders[i] != null)
			 	colliders[i].enabled = enabled;
		}
	}

	#region Interface implementations
	
	public void Explode (bool canMurderNinja) {
		// Ignored while the bomb is inactive, so a disabled bomb cannot be set off by a cascade.
		if(iActivatable.Enabled){
			this.canMurderNinja = canMurderNinja;
			enabled = true;
		}
	}
	
	
	public void Rebuild () {
		enabled = false;
	}
	
	#endregion
}
