using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens every tunnel stretch of a group while its triggers report someone inside and closes them
/// when one is left. A trigger reports every physics step while anything stays in it, so a group
/// left by one of two walkers opens again at the next step.
/// </summary>
public class TunnelSystem : Singleton<TunnelSystem> {
	private Tunnel[] tunnels;
	private List<int> groupsInside = new List<int>();

	void Awake() {
		CacheSingleton(this);
		// Gathered once; tunnels made later are not opened.
		tunnels = FindObjectsOfType<Tunnel>();
	}

	public void InsideTunnel(int groupID) {
		if(!groupsInside.Contains(groupID)) {
			groupsInside.Add(groupID);
			SetGroupOpen(groupID, true);
		}
	}

	public void ExitedTunnel(int groupID) {
		if(groupsInside.Remove(groupID)) {
			SetGroupOpen(groupID, false);
		}
	}

	private void SetGroupOpen(int groupID, bool isOpen) {
		for(int i = 0; i < tunnels.Length; i++) {
			if(tunnels[i].GroupID == groupID) {
				tunnels[i].SetOpen(isOpen);
			}
		}
	}
}
