using UnityEngine;

/// <summary>
/// Puts a ninja, with everything under it, on the player's layer or on the followers' layer: a dash
/// lifts the dashing ninja and the followers that dash along to the player's layer, and takes the
/// followers back once it is over.
/// </summary>
public class GroupLayerNinja : MonoBehaviour, IGroupLayerChanger
{
	public int playerLayer;
	public int followerLayer;

	public void ApplyPlayerLayer()
	{
		SetLayer(playerLayer);
	}

	public void ApplyFollowerLayer()
	{
		SetLayer(followerLayer);
	}

	private void SetLayer(int layer)
	{
		foreach (Transform t in GetComponentsInChildren<Transform>(true))
		{
			t.gameObject.layer = layer;
		}
	}
}
