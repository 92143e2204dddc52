/*
 * Turns contact into a bomb detonation. A killable object or a minion entering the trigger is
 * killed, and the bomb explodes with killing allowed. If expoldeOnGuard is set, a guard is stunned
 * instead and the blast cannot kill. Shuriken hits arrive through GetHit and MakeVisualNoise.
 * Every detonation goes through the sibling ExplosionBomb, and optional visual noise is a pooled
 * NoiseLampEffect placed at the bomb.
 */
using UnityEngine;
using PathologicalGames;

public class DetectionBomb : MonoBehaviour, IEnablable, IDebugable, IMissileReceiver, IVisualNoiseMaker {
	
	private ExplosionBomb explosionBomb;
	private IActivatable iActivatable;
	private IDebug iDebug;
	private Transform tf;
	private IIdentificable iIdentificable;
	private const string guardTag = "guard";
	private const string enemyTag = "enemy";
	private const string minionTag = "minion";
	
	public bool isDebugable;
	
	public bool explodeOnShuriken;
	
	public bool expoldeOnGuard;
	
	public bool visualNoiseFollowMe;
	public bool visualNoiseOnShuriken = true;
	public bool visualNoiseOnExplosion = true;
	[Range(1 , 20)]
	public float noiseSize = 5;
	
	public KillType killType;
	
	#region Interface implementations
	public bool Enabled{
		get { return enabled; }
		set { enabled = value; }
	}
	
	public bool IsDebugable{
		get { return isDebugable; }
	}
	
	
	public string Identifier
	{
		get { return "DetectionBomb"; }
	}
	
	public ImpactSoundClip ImpactSound{
		get { return ImpactSoundClip.Electricity; }
	}	
	#endregion
	
	void Awake(){
		explosionBomb = GetComponent<ExplosionBomb>();
		iActivatable = GetComponent<IActivatable>();
		iIdentificable = GetComponent<IIdentificable>();
		tf = transform;
		iDebug = GetComponent<IDebug>();
	}
	
	void OnTriggerEnter (Collider other) {
		// Contacts are ignored during the blast and while either the activatable or this component
		// is disabled, so contacts during the blast do not set it off again.
		if(explosionBomb.IsExploding || !iActivatable.Enabled || !enabled) return;
		
		if(isDebugable){
			iDebug.Log(this, "First check okay");
		}
		
		IKillable iKillable = other.GetComponent<IKillable>();
		IStun iStun = other.GetComponent<IStun>();
		
		// A killable collider ends the contact here, so its minion or guard tag does not call
		// Kill and Explode a second time.
		if(iKillable != null){
			iKillable.Kill(transform, killType, iIdentificable);
			explosionBomb.Explode(true);
			if(visualNoiseOnExplosion)
				InitializeAndMakeVisualNoise();
			if(isDebugable)
				iDebug.Log(this, "Explode because iKillable found");
			return;
		}
		
		if(other.CompareTag(minionTag)){
			// The minion's IKillable is taken from the collider's parent, so a minion-tagged
			// collider needs a parent that holds one.
			other.transform.parent.GetComponent<IKillable>().Kill(transform, killType, iIdentificable);
			explosionBomb.Explode(true);
			if(visualNoiseOnExplosion)
				InitializeAndMakeVisualNoise();
			if(isDebugable)
				iDebug.Log(this, "Explode because minion");
		}
		else{
			if(expoldeOnGuard && 
			   other.CompareTag(guardTag)){
				if(iStun != null){
					iStun.Stun();
				}
				// Passing false keeps the blast from killing; the guard is only stunned.
				explosionBomb.Explode(false);
				if(visualNoiseOnExplosion)
					InitializeAndMakeVisualNoise();
			    if(isDebugable)
					iDebug.Log(this, "Explode because guard");
			}
		}
	}
	

	void InitializeAndMakeVisualNoise () {
		NoiseLampEffect noiseLamp = null;
		// The effect comes from a shared pool and is configured before it is enabled, so it starts
		// with this bomb as owner and noiseSize as its size.
		noiseLamp = Singleton<EffectsPool>.Instance.Claim<NoiseLampEffect>();
		noiseLamp.SetOwner(tf);
		noiseLamp.SetSize(noiseSize);
		noiseLamp.SetPosition(tf.position);
		noiseLamp.FollowOwner = visualNoiseFollowMe;
		noiseLamp.enabled = true;
	}
	
	#region Interface implementations
	
	public void GetHit () {
		// A shuriken hit never allows killing, and it does nothing unless explodeOnShuriken is
		// set.
		if(explodeOnShuriken){
			explosionBomb.Explode(false);
		}
	}
	
	public void MakeVisualNoise () {
		if(visualNoiseOnShuriken){
			InitializeAndMakeVisualNoise();
		}
	}
	
	#endregion
}
