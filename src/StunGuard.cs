using UnityEngine;

/// <summary>
/// Knocks a guard out for stunTime when a blast reaches it: whatever it was doing stops, it cannot
/// spot or notice anything meanwhile, and it goes back to its patrol when it comes round.
/// </summary>
public class StunGuard : MonoBehaviour, IStun {
	public float stunTime = 3f;

	[ShowOnly] public float stunTimeLeft;

	private IActivatable iActivatable;
	private IPatrol iPatrol;
	private ISpot iSpot;
	private NoticeGuard noticeGuard;
	private NavMeshAgentGuard navMeshAgentGuard;

	public bool IsStunned {
		get { return enabled; }
	}

	void Awake() {
		iActivatable = GetComponent<IActivatable>();
		iPatrol = GetComponent<IPatrol>();
		iSpot = GetComponent<ISpot>();
		noticeGuard = GetComponent<NoticeGuard>();
		navMeshAgentGuard = GetComponent<NavMeshAgentGuard>();
	}

	void OnEnable() {
		// The states see the guard stunned already, so none of them hands over to another.
		iSpot.Enabled = false;
		noticeGuard.Enabled = false;
		iPatrol.Enabled = false;
		navMeshAgentGuard.Enabled = false;
	}

	void Update() {
		stunTimeLeft -= GuardTime.deltaTime;
		if (stunTimeLeft <= 0f)
			enabled = false;
	}

	void OnDisable() {
		stunTimeLeft = 0f;
		if (gameObject.activeInHierarchy && iActivatable.Enabled)
			iPatrol.Enabled = true;
	}

	/// <summary>
	/// Another blast while stunned starts the time again.
	/// </summary>
	public void Stun() {
		if (!iActivatable.Enabled)
			return;

		stunTimeLeft = stunTime;
		enabled = true;
	}
}
