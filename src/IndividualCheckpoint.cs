using UnityEngine;

/// <summary>
/// The checkpoint of one ninja (ninjaID) that starts the level apart: its IIndividualSpawnable (a
/// vat, or a fall) holds it at spawnPosition. Another ninja reaching the trigger while it is held
/// activates the checkpoint and gets it out; after that, a restart sends it to the checkpoint with
/// nextCheckpointID. moveCameraSettings frame the checkpoint when ExternalTriggerVat shows it.
/// Enabling the component is the respawn here: it puts the ninja back in its spawnable and disables
/// itself on the next frame, since the ninja waits there without a spawn animation.
/// </summary>
public class IndividualCheckpoint : BaseCheckpoint {
	public int id;
	public int ninjaID;
	public int nextCheckpointID;
	public MoveCameraSettings moveCameraSettings;
	public Transform spawnPosition;

	/// <summary>
	/// Shown once the ninja is out; the glyph marks that this is its respawn point.
	/// </summary>
	public GameObject reachedVisual;
	public GameObject glyph;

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

	/// <summary>
	/// Runs in Update rather than OnEnable, so the ninja is registered with NinjaCache when the
	/// component starts enabled with the level.
	/// </summary>
	void Update() {
		Singleton<NinjaCache>.Instance.GetIndividualSpawnable(ninjaID).Enabled = true;
		enabled = false;
	}

	/// <summary>
	/// Getting the ninja out maps it to the checkpoint with nextCheckpointID, as CheckpointManager.Reset
	/// does for an activated individual checkpoint.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		IIdentificable iIdentificable = other.GetComponent<IIdentificable>();
		if (iIdentificable == null || !Singleton<MinionManager>.Instance.AmICurrent(iIdentificable.ID))
			return;

		// Only a held ninja can get out; GetOut freezes everything until its spawnable finishes.
		IIndividualSpawnable iIndividualSpawnable = Singleton<NinjaCache>.Instance.GetIndividualSpawnable(ninjaID);
		if (!isActivated && iIndividualSpawnable.Enabled) {
			IsActivated = true;
			Show();
			iIndividualSpawnable.GetOut();
			Singleton<CheckpointManager>.Instance.AssignNinjaToCheckpoint(ninjaID, nextCheckpointID);
		}
	}

	#region INinjaPositions governed methods

	/// <summary>
	/// Only ninjaID respawns here, so every id gets spawnPosition.
	/// </summary>
	public override Transform GetNinjaPosition(int id) {
		return spawnPosition;
	}

	#endregion

	#region IHideable governed methods

	public override void Show() {
		reachedVisual.SetActive(true);
	}

	public override void Hide() {
		reachedVisual.SetActive(false);
	}

	/// <summary>
	/// Only ninjaID has a glyph here; other ids are ignored.
	/// </summary>
	public override void ShowGlyph(int id) {
		if (id == ninjaID)
			glyph.SetActive(true);
	}

	public override void HideGlyph(int id) {
		if (id == ninjaID)
			glyph.SetActive(false);
	}

	#endregion
}
