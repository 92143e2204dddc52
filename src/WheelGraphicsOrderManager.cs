using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Orders the wheel's heads and backgrounds under their common parent so the leader is drawn over
/// the others. The first head of a full container comes second, over the remaining head; the
/// backgrounds go where backgroundOrder puts them.
/// </summary>
public class WheelGraphicsOrderManager : Singleton<WheelGraphicsOrderManager>
{
	public WheelBackgroundOrder backgroundOrder;

	/// <summary>
	/// Indexed by ninja ID, all under one parent that holds nothing else.
	/// </summary>
	public RectTransform[] heads;
	public RectTransform[] backgrounds;

	private List<Transform> order = new List<Transform>(6);

	private void Awake()
	{
		CacheSingleton(this);
	}

	/// <summary>
	/// secondID is -1 when no container holds two heads. The list is built from the bottom up and
	/// each graphic in turn goes last among its siblings, so the leader ends on top.
	/// </summary>
	public void AssignOrder(int leaderID, int secondID)
	{
		var followers = new List<Transform>(2);
		for (int i = 0; i < heads.Length; i++)
		{
			if (i != leaderID && i != secondID)
			{
				followers.Add(heads[i]);
			}
		}
		if (secondID >= 0)
		{
			followers.Add(heads[secondID]);
		}

		order.Clear();
		switch (backgroundOrder)
		{
			case WheelBackgroundOrder.UnderAll:
				AddBackgrounds();
				order.AddRange(followers);
				order.Add(heads[leaderID]);
				break;
			case WheelBackgroundOrder.OverAll:
				order.AddRange(followers);
				order.Add(heads[leaderID]);
				AddBackgrounds();
				break;
			case WheelBackgroundOrder.StandardOrder:
				for (int i = 0; i < followers.Count; i++)
				{
					order.Add(backgrounds[IndexOf(followers[i])]);
					order.Add(followers[i]);
				}
				order.Add(backgrounds[leaderID]);
				order.Add(heads[leaderID]);
				break;
			case WheelBackgroundOrder.OverLeaderBehindFollowers:
				order.Add(heads[leaderID]);
				AddBackgrounds();
				order.AddRange(followers);
				break;
			case WheelBackgroundOrder.UnderLeaderOverFollowers:
				order.AddRange(followers);
				AddBackgrounds();
				order.Add(heads[leaderID]);
				break;
		}

		for (int i = 0; i < order.Count; i++)
		{
			order[i].SetAsLastSibling();
		}
	}

	private void AddBackgrounds()
	{
		for (int i = 0; i < backgrounds.Length; i++)
		{
			order.Add(backgrounds[i]);
		}
	}

	private int IndexOf(Transform head)
	{
		for (int i = 0; i < heads.Length; i++)
		{
			if (heads[i] == head)
			{
				return i;
			}
		}
		return -1;
	}
}
