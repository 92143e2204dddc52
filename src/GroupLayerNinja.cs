using UnityEngine;

/// <summary>
/// Puts a ninja, with everything under it that is on the player's or the followers' layer, on one of
/// them: a dash lifts the dashing ninja and the followers that dash along to the player's layer, and
/// takes the followers back once it is over. Parts on a layer of their own keep it.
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
			if (t.gameObject.layer == playerLayer || t.gameObject.layer == followerLayer)
			{
				t.gameObject.layer = layer;
			}
		}
	}
}
