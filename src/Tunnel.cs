using UnityEngine;

/// <summary>
/// A stretch of tunnel whose roof hides what walks inside. Stretches of one group open and close
/// together; their TunnelTriggers report to the TunnelSystem.
/// </summary>
public class Tunnel : MonoBehaviour {
	public int groupID;

	/// <summary>
	/// The roof and walls the camera cannot see through.
	/// </summary>
	public GameObject[] covers;

	public int GroupID {
		get { return groupID; }
	}

	/// <summary>
	/// Hides the covers while something is inside, so the camera sees into the tunnel.
	/// </summary>
	public void SetOpen(bool isOpen) {
		for(int i = 0; i < covers.Length; i++) {
			covers[i].SetActive(!isOpen);
		}
	}
}
