using UnityEngine;

/// <summary>
/// Moves a ninja between the player's layer and the followers' layer.
/// </summary>
public interface IGroupLayerChanger {
	void ApplyPlayerLayer();
	void ApplyFollowerLayer();
}
