/*
 * Keeps references to each ninja's GameObject, Transform and many of its components, keyed by the
 * ninja's integer ID, so other code can fetch one by ID instead of calling GetComponent again.
 * Register reads the ID from the ninja's IIdentificable, then fills every per-type dictionary
 * under that ID, plus a reverse map from Transform to ID. Each getter is a single TryGetValue
 * lookup that returns null for an unknown ID, and GetIdWithTransform returns -1 for an unknown
 * Transform. A ninja must go through Register before any lookup for it can succeed.
 */
using UnityEngine;
using System.Collections.Generic;

public class NinjaCache : Singleton<NinjaCache>
{
	/// <summary>
	/// Every map but ninjaTransformToIDs is keyed by the IIdentificable ID. The capacity of 3 is
	/// only a starting size, and each dictionary grows when more ninjas register.
	/// </summary>
	Dictionary<int, GameObject> ninjaObjects = new Dictionary<int, GameObject> (3);
	Dictionary<int, IRankable> ninjaRanks = new Dictionary<int, IRankable>(3);
	Dictionary<int, IIdentificable> ninjaIdentificables = new Dictionary<int, IIdentificable>(3);
	Dictionary<int, IFollower> ninjaFollowers = new Dictionary<int, IFollower>(3);
	Dictionary<int, IControllable> ninjaControllables = new Dictionary<int, IControllable>(3);
	Dictionary<int, IPickupGroup> ninjaPickups = new Dictionary<int, IPickupGroup>(3);
	Dictionary<int, IHideable> ninjaHideables = new Dictionary<int, IHideable>(3);
	Dictionary<int, IKillable> ninjaKillables = new Dictionary<int, IKillable>(3);
	Dictionary<int, IAnimatorReference> ninjaAnimatorReferences = new Dictionary<int, IAnimatorReference>(3);
	Dictionary<int, IDetectableReference> ninjaDetectableReferences = new Dictionary<int, IDetectableReference>(3);
	Dictionary<int, EndLevelNinja> ninjaEndLevel = new Dictionary<int, EndLevelNinja>(3);
	Dictionary<int, SpawnNinja> ninjaSpawn = new Dictionary<int, SpawnNinja>(3);
	Dictionary<int, DashFollowerMinion> ninjaFollowerDash = new Dictionary<int, DashFollowerMinion>(3);
	Dictionary<int, IVisual> ninjaVisuals = new Dictionary<int, IVisual>(3);
	Dictionary<int, ISkill> ninjaSkills = new Dictionary<int, ISkill>(3);
	Dictionary<int, IDoorActivatorZoneable> ninjaDorrActivatorZoneable = new Dictionary<int, IDoorActivatorZoneable>(3);
	Dictionary<int, ICoolDown> ninjaCoolDown = new Dictionary<int, ICoolDown>(3);
	Dictionary<int, Transform> ninjaTransforms = new Dictionary<int, Transform>(3);
	Dictionary<int, IMover> ninjaMovers = new Dictionary<int, IMover>(3);
	Dictionary<int, ISpreadable> ninjaSpreadables = new Dictionary<int, ISpreadable>(3);
	Dictionary<int, CollisionAnalyzerNinja> ninjaCollisionAnalyzers = new Dictionary<int, CollisionAnalyzerNinja>(3);
	Dictionary<int, IIndividualSpawnable> ninjaIndividualSpawnables = new Dictionary<int, IIndividualSpawnable>(3);
	/// <summary>
	/// Reverse of ninjaTransforms, filled in the same Register call, and read only by
	/// GetIdWithTransform.
	/// </summary>
	Dictionary<Transform, int> ninjaTransformToIDs = new Dictionary<Transform, int>(3);
	Dictionary<int, IDialogue> ninjaDialogues = new Dictionary<int, IDialogue>(3);
	Dictionary<int, MarkerNinja> ninjaMarkers = new Dictionary<int, MarkerNinja> (3);
	Dictionary<int, IStick> ninjaSticks = new Dictionary<int,IStick>(3);
	Dictionary<int, WalkNinja> ninjaWalks = new Dictionary<int, WalkNinja>(3);
	Dictionary<int, Rotate> ninjaRotatables = new Dictionary<int, Rotate>(3);

	private void Awake(){
		// Done in Awake, which Unity calls when the object loads and before any Start, so the
		// instance is handed to the Singleton base early.
		Singleton<NinjaCache>.CacheSingleton(this);
	}

	public void Register(GameObject ninja){
		// The ID is read first because every Add below uses it as the key. GetComponent gives null
		// when no IIdentificable is present, and reading id.ID would then throw, so a ninja needs
		// this component to register.
		IIdentificable id = ninja.GetComponent<IIdentificable>();

		// Dictionary.Add throws ArgumentException on a key already present, so each ID can be
		// registered once. Registering the same ID again throws here, before any map has changed.
		ninjaObjects.Add(id.ID, ninja);
		// A component the ninja lacks is stored as null. A getter then returns null both for an
		// unknown ID and for a registered ninja without that component.
		ninjaRanks.Add(id.ID, ninja.GetComponent<IRankable>());
		ninjaIdentificables.Add(id.ID, id);
		ninjaFollowers.Add (id.ID, ninja.GetComponent<IFollower>());
		ninjaControllables.Add (id.ID, ninja.GetComponent<IControllable>());
		ninjaHideables.Add (id.ID, ninja.GetComponent<IHideable>());
		ninjaAnimatorReferences.Add (id.ID, ninja.GetComponent<IAnimatorReference>());
		ninjaKillables.Add (id.ID, ninja.GetComponent<IKillable>());
		ninjaDetectableReferences.Add (id.ID, ninja.GetComponent<IDetectableReference>());
		ninjaEndLevel.Add (id.ID, ninja.GetComponent<EndLevelNinja>());
		ninjaSpawn.Add (id.ID, ninja.GetComponent<SpawnNinja>());
		ninjaFollowerDash.Add (id.ID, ninja.GetComponent<DashFollowerMinion>());
		ninjaVisuals.Add (id.ID, ninja.GetComponent<IVisual>());
		ninjaSkills.Add (id.ID, ninja.GetComponent<ISkill>());
		ninjaDorrActivatorZoneable.Add (id.ID, ninja.GetComponent<IDoorActivatorZoneable>());
		ninjaCoolDown.Add (id.ID, ninja.GetComponent<ICoolDown>());
		ninjaTransforms.Add (id.ID, ninja.transform);
		ninjaMovers.Add (id.ID, ninja.GetComponent<IMover>());
		ninjaSpreadables.Add (id.ID, ninja.GetComponent<ISpreadable>());
		ninjaPickups.Add (id.ID, ninja.GetComponent<IPickupGroup>());
		ninjaCollisionAnalyzers.Add(id.ID, ninja.GetComponent<CollisionAnalyzerNinja>());
		ninjaIndividualSpawnables.Add(id.ID, ninja.GetComponent<IIndividualSpawnable>());
		ninjaDialogues.Add(id.ID, ninja.GetComponent<IDialogue>());
		// GetComponentInChildren also searches the ninja's child objects. The other lookups here
		// search only the ninja's own GameObject.
		ninjaMarkers.Add (id.ID, ninja.GetComponentInChildren<MarkerNinja> ());
		// A Transform already present as a key throws here, after the maps above already hold
		// entries for the new ID.
		ninjaTransformToIDs.Add (ninja.transform, id.ID);
		ninjaSticks.Add(id.ID, ninja.GetComponent<IStick>());
		ninjaWalks.Add(id.ID, ninja.GetComponent<WalkNinja>());
		ninjaRotatables.Add(id.ID, ninja.GetComponent<Rotate>());

	}

	/// <summary>
	/// Every getter below works the same way: TryGetValue leaves the default null on a miss. The
	/// caller gets null rather than a KeyNotFoundException and must check for it.
	/// </summary>
	public GameObject GetObject(int id){
		GameObject go = null;
		ninjaObjects.TryGetValue (id, out go);
		return go;
	}
	
	public IRankable GetRankable(int id){
		IRankable rank = null;
		ninjaRanks.TryGetValue (id, out rank);
		return rank;
	}
	
	public IFollower GetFollower(int id){
		IFollower f = null;
		ninjaFollowers.TryGetValue (id, out f);
		return f;
	}

	public IControllable GetControllable(int id){
		IControllable c = null;
		ninjaControllables.TryGetValue (id, out c);
		return c;
	}

	public IPickupGroup GetPickupGroup(int id){
		IPickupGroup p = null;
		ninjaPickups.TryGetValue (id, out p);
		return p;
	}

	public IHideable GetHideable(int id){
		IHideable h = null;
		ninjaHideables.TryGetValue (id, out h);
		return h;
	}

	public IKillable GetKillable(int id){
		IKillable k = null;
		ninjaKillables.TryGetValue (id, out k);
		return k;
	}

	public IAnimatorReference GetAnimatorReference(int id){
		IAnimatorReference ref_ = null;
		ninjaAnimatorReferences.TryGetValue (id, out ref_);
		return ref_;
	}

	public IDetectableReference GetDetectableReference(int id){
		IDetectableReference ref_ = null;
		ninjaDetectableReferences.TryGetValue (id, out ref_);
		return ref_;
	}
	
	public IIdentificable GetIdentificable(int id){
		IIdentificable iden = null;
		ninjaIdentificables.TryGetValue (id, out iden);
		return iden;
	}

	public EndLevelNinja GetEndLevelNinja(int id){
		EndLevelNinja iden = null;
		ninjaEndLevel.TryGetValue (id, out iden);
		return iden;
	}

	public SpawnNinja GetSpawnNinja(int id){
		SpawnNinja iden = null;
		ninjaSpawn.TryGetValue (id, out iden);
		return iden;
	}

	/// <summary>
	/// Reads ninjaFollowerDash, the map filled with the DashFollowerMinion component in Register.
	/// </summary>
	public DashFollowerMinion GetDashFollowerNinja(int id){
		DashFollowerMinion iden = null;
		ninjaFollowerDash.TryGetValue (id, out iden);
		return iden;
	}

	public IVisual GetVisual(int id){
		IVisual iden = null;
		ninjaVisuals.TryGetValue (id, out iden);
		return iden;
	}
	
	public ISkill GetSkill(int id){
		ISkill iden = null;
		ninjaSkills.TryGetValue (id, out iden);
		return iden;
	}

	public IDoorActivatorZoneable GetDoorActivatorZoneable(int id){
		IDoorActivatorZoneable iden = null;
		// Reads ninjaDorrActivatorZoneable; the map name is spelled this way in its declaration
		// and in Register.
		ninjaDorrActivatorZoneable.TryGetValue (id, out iden);
		return iden;
	}

	public ICoolDown GetCoolDown(int id){
		ICoolDown iden = null;
		ninjaCoolDown.TryGetValue (id, out iden);
		return iden;
	}

	/// <summary>
	/// Returns the Transform that Register also stored as a key in ninjaTransformToIDs. For a
	/// registered ninja with ID 5, GetIdWithTransform(GetTransform(5)) returns 5.
	/// </summary>
	public Transform GetTransform(int id){
		Transform iden = null;
		ninjaTransforms.TryGetValue (id, out iden);
		return iden;
	}

	public IMover GetMover(int id){
		IMover iden = null;
		ninjaMovers.TryGetValue (id, out iden);
		return iden;
	}

	public ISpreadable GetSpreadable(int id){
		ISpreadable iden = null;
		ninjaSpreadables.TryGetValue (id, out iden);
		return iden;
	}

	public CollisionAnalyzerNinja GetCollisionAnalyzer(int id){
		CollisionAnalyzerNinja iden = null;
		ninjaCollisionAnalyzers.TryGetValue (id, out iden);
		return iden;
	}

	public IIndividualSpawnable GetIndividualSpawnable(int id){
		IIndividualSpawnable iden = null;
		ninjaIndividualSpawnables.TryGetValue (id, out iden);
		return iden;
	}

	public IDialogue GetDialogueNinja(int id){
		IDialogue iden = null;
		ninjaDialogues.TryGetValue (id, out iden);
		return iden;
	}

	/// <summary>
	/// May hold a MarkerNinja found on a child object rather than on the ninja itself, because
	/// Register uses GetComponentInChildren for this one.
	/// </summary>
	public MarkerNinja GetMarkerNinja(int id){
		MarkerNinja iden = null;
		ninjaMarkers.TryGetValue (id, out iden);
		return iden;
	}

	public IStick GetStickNinja(int id){
		IStick iden = null;
		ninjaSticks.TryGetValue (id, out iden);
		return iden;
	}
	
	public WalkNinja GetWalkNinja(int id){
		WalkNinja iden = null;
		ninjaWalks.TryGetValue (id, out iden);
		return iden;
	}

	public Rotate GetRotatableNinja(int id){
		Rotate iden = null;
		ninjaRotatables.TryGetValue (id, out iden);
		return iden;
	}

	/// <summary>
	/// Maps a Transform back to its ninja ID. It works only for the exact Transform instances
	/// passed in through Register, such as those returned by GetTransform.
	/// </summary>
	public int GetIdWithTransform(Transform tf){
		int id = -1;
		// On a miss TryGetValue sets id to default(int), which is 0, so it is reset to -1.
		// Otherwise an unregistered Transform would come back as ID 0, the same as a ninja whose
		// real ID is 0. Example: for a Transform that was never registered, TryGetValue returns
		// false and id is 0, the branch sets it to -1, and -1 is returned.
		if (!ninjaTransformToIDs.TryGetValue (tf, out id))
			id = -1;
		return id;
	}
	
}
