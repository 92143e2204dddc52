/*
 * Invisible sphere trigger that grows from zero radius to colliderMaxRadius over colliderGrowTime
 * and tells objects it touches where a noise happened. OnEnable resets the radius and places it;
 * Update can follow an owner, grows the radius and disables the component once the maximum was
 * reached. OnTriggerEnter wakes any simple notice and sends an INotice a reachable navmesh
 * position. OnDisable clears owner, follow flag, deny notice and the receiver count.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(SphereCollider))]
public class InvisibleNoiseEffect : MonoBehaviour, INoiseEffect {

	Transform tf;
	Transform owner; //transform whose position is followed

	SphereCollider sphereCollider;

	/// <summary>
	/// When set, Update reads owner.position, so an owner must be given through SetOwner first.
	/// </summary>
	bool followOwner;

	/// <summary>
	/// To prevent multiple instances to communicate with the guard
	/// </summary>
	int activatedGuards;
	public Vector3 floorOffset = new Vector3(0f, 0.2f, 0f);

	public float noiseSize = 10f;

	public float colliderGrowTime;
	/// <summary>
	/// With colliderGrowTime 0.5 and colliderMaxRadius 4, the radius is 2 after 0.25 s.
	/// </summary>
	public float colliderMaxRadius;

	float growTimeCnt;

	INotice denyNotice;

	INoiseOwner iNoiseOwner;

	public bool FollowOwner {
		get {
			return followOwner;
		}
		set {
			followOwner = value;
		}
	}

	void Awake() {
		tf = transform;
		sphereCollider = GetComponent<SphereCollider>();
		sphereCollider.radius = 0f;


	}

	void OnEnable() {
		sphereCollider.radius = 0f;
		sphereCollider.enabled = true;

		SetSize(noiseSize);
		SetPosition(tf.position);

		growTimeCnt = 0f;
	}

	void Update() {
		if (followOwner) {
			tf.position = owner.position + floorOffset;
		}

		// The check comes before growing, so the sphere spends one full-size Update before the
		// component turns off.
		if (sphereCollider.radius >= colliderMaxRadius) {
			enabled = false;
		}

		growTimeCnt += Time.deltaTime;

		sphereCollider.radius = Mathf.Clamp((growTimeCnt / colliderGrowTime) * colliderMaxRadius, 0f, colliderMaxRadius);
	}

	void OnDisable() {
		sphereCollider.SafeDisable();
		activatedGuards = 0;

		owner = null;
		followOwner = false;
		denyNotice = null;
	}

	void OnTriggerEnter(Collider other) {
		Debug.Log(other);



		// With no owner set, the noise itself is reported as the owner.
		if (!owner) {
			owner = tf;
		}

		ISimpleNotice simpleNotice = other.GetComponent<ISimpleNotice>();

		if (simpleNotice != null) {
			simpleNotice.Enable();
		}

		INotice notice = other.GetComponent<INotice>();

		if (notice == null) {
			Debug.Log("No notice found, aborting");
			return;
		}

		// A receiver set through SetDenyNotice is skipped.
		if (denyNotice != null && notice == denyNotice) {
			Debug.Log("notice = denynotice, aborting");
			return;
		}

		NavMeshHit navMeshHit;
		// Snaps the noise to the nearest walkable navmesh point within 20 units so guards get a
		// position they can reach; with none in reach no guard is sent.
		if (!NavMesh.SamplePosition(tf.position, out navMeshHit, 20f, 1 << NavMeshHash.Walkable)) {
			return;
		}
		// The third argument is true only for the first INotice reached since enabling, counted by
		// activatedGuards.
		notice.AddPosition(owner, navMeshHit.position, activatedGuards == 0, null, null, true, false);

		activatedGuards++;
	}
	#region INoiseEffect
	public void SetPosition(Vector3 position) {
		tf.position = position + floorOffset;
	}

	public void SetSize(float size) {
		// The collider radius is scaled with the object, so noiseSize 10 and radius 1 reach 10
		// units in the world.
		tf.localScale = new Vector3(size, size, size);
	}

	public void SetOwner(Transform owner) {
		this.owner = owner;
	}
	#endregion

	#region IPoolableEffect
	/// <summary>
	/// Enables it in front of the camera so it runs once there.
	/// </summary>
	public void Prewarm() {
		tf.position = Singleton<MainCamera>.Instance.FrontOfCamera;
		enabled = true;
	}
	#endregion

	public void SetDenyNotice(INotice denyNotice) {
		this.denyNotice = denyNotice;
	}

	public void SetNoiseOwner(INoiseOwner iNoiseOwner) {
	}
}
