using UnityEngine;

/// <summary>
/// Owner of a noise that hands out spots for guards to walk to; a spot is held until discarded.
/// </summary>
public interface INoiseOwner {
	Transform GetWalkPosition(INotice iNotice, Vector3 guardPosition);
	void DiscardNoisePosition(Transform position, INotice iNotice);
}
