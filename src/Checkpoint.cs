using System.Collections;
using UnityEngine;

/// <summary>
/// A checkpoint for the ninjas on the wheel. The current ninja reaching its trigger makes it their
/// respawn point; the trigger answers while the component is disabled too. Enabling the component
/// is the respawn: it plays the spawn animation with the ninjas following their handles, and
/// disables itself when the animation is complete.
/// </summary>
public class Checkpoint : BaseCheckpoint {
	public int id;

	/// <summary>
	/// These are handles for ninjas 0 to 2. GetNinjaPosition returns null for any other id.
	/// </summary>
	public Transform handleNinja0;
	public Transform handleNinja1;
	public Transform handleNinja2;

	/// <summary>
	/// Shown while the checkpoint is reached; one glyph per ninja ID 0 to 2 marks whose respawn
	/// point it is.
	/// </summary>
	public GameObject reachedVisual;
	public GameObject[] glyphs;

	private Animator animator;
	private bool isActivated;

	#region IHideable and ICheckpoint governed properties

	public override bool IsActivated {
		get { return isActivated; }
		set { isActivated = value; }
	}

	public override int ID {
		get { return id; }
	}

	public override Transform Tf {
		get { return transform; }
	}

	#endregion

	void Awake() {
		animator = GetComponent<Animator>();
	}

	void OnEnable() {
		animator.enabled = true;
		MinionManager.Instance.FollowSpawnObject();
		animator.SetBool(AnimatorHash.Enabled, true);
		StartCoroutine(SpawnRoutine());
	}

	void OnDisable() {
		// MinionManager may already be gone during teardown.
		if (MinionManager.Exists)
			MinionManager.Instance.StopFollowSpawnObject();
		// Skips the animator changes when the whole object is being deactivated.
		if (gameObject.activeInHierarchy) {
			animator.SetBool(AnimatorHash.Enabled, false);
			animator.enabled = false;
		}
	}

	/// <summary>
	/// Disabling here runs OnDisable, which stops the ninjas following.
	/// </summary>
	IEnumerator SpawnRoutine() {
		while (!animator.IsAnimationComplete(AnimatorHash.SpawnCheckpoint))
			yield return null;
		enabled = false;
	}

	void OnTriggerEnter(Collider other) {
		IIdentificable iIdentificable = other.GetComponent<IIdentificable>();

		// Only the current ninja reaches a checkpoint; the ninjas on the wheel with it come along.
		if (iIdentificable != null && Singleton<MinionManager>.Instance.AmICurrent(iIdentificable.ID))
			Activate();
	}

	/// <summary>
	/// Assigns the wheel's ninjas here by this checkpoint's ID, which also shows it and their glyphs.
	/// </summary>
	protected virtual void Activate() {
		IsActivated = true;
		for (int i = 0; i < Singleton<DragManager>.Instance.ActiveNinjas.Count; i++) {
			Singleton<CheckpointManager>.Instance.AssignNinjaToCheckpoint(Singleton<DragManager>.Instance.ActiveNinjas[i], id);
		}
	}

	#region INinjaPositions governed methods

	public override Transform GetNinjaPosition(int id) {
		if (id == 0)
			return handleNinja0;

		if (id == 1)
			return handleNinja1;

		if (id == 2)
			return handleNinja2;
		return null;
	}

	#endregion

	#region IHideable governed methods

	public override void Show() {
		reachedVisual.SetActive(true);
	}

	public override void Hide() {
		reachedVisual.SetActive(false);
	}

	public override void ShowGlyph(int id) {
		glyphs[id].SetActive(true);
	}

	public override void HideGlyph(int id) {
		glyphs[id].SetActive(false);
	}

	#endregion
}
