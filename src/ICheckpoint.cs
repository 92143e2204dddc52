using UnityEngine;

/// <summary>
/// A checkpoint: hideable, with a position for each ninja, its id, its transform and whether it has
/// been activated.
/// </summary>
public interface ICheckpoint : IHideable, INinjaPositions {
	bool IsActivated { get; set; }
	int ID { get; }
	Transform Tf { get; }
}
