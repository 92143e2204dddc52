using UnityEngine;

/// <summary>
/// The usual checkpoint. It also holds the camera angle used when respawning here with a
/// perspective camera, and is mapped to the wheel's ninjas as this very object, so checkpoints may
/// share an ID.
/// </summary>
public class GenericCheckpoint : Checkpoint, ICameraAngle {
	[Tooltip("225 is base value. Higher tilts to left, lower to right")]
	public float angle = 225f;

	public float Angle {
		get { return angle; }
	}

	/// <summary>
	/// UpdateCurrentCheckpoint shows the glyphs of the ninjas now here and hides the ones that left.
	/// A ninja still held at an individual checkpoint that is not activated yet keeps that one.
	/// </summary>
	protected override void Activate() {
		IsActivated = true;
		Show();
		Singleton<CheckpointManager>.Instance.UpdateCurrentCheckpoint(Singleton<DragManager>.Instance.ActiveNinjas, this);
		IndividualCheckpoint individualCheckpoint = FindObjectOfType<IndividualCheckpoint>();
		if (individualCheckpoint != null && !individualCheckpoint.IsActivated)
			Singleton<CheckpointManager>.Instance.UpdateCurrentCheckpoint(individualCheckpoint.ninjaID, individualCheckpoint);
	}
}
