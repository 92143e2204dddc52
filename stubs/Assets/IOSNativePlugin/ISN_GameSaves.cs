// Replacement for the iOS Native plugin's ISN_GameSaves: the iCloud saved games. There is no sign-in
// service and the player is never signed in to Game Center, so every call refuses: it logs that the
// player is not signed in and saves, lists, loads or deletes nothing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reached through SA.Common.Pattern.Singleton&lt;ISN_GameSaves&gt;.Instance.
/// </summary>
public class ISN_GameSaves : SA.Common.Pattern.Singleton<ISN_GameSaves> {
	public void SaveGame (byte[] data, string name) {
		Refuse("save " + name);
	}

	/// <summary>
	/// No saved games are listed.
	/// </summary>
	public List<string> FetchSavedGames () {
		Refuse("fetch saved games");
		return new List<string>();
	}

	/// <summary>
	/// No data comes back: null.
	/// </summary>
	public byte[] LoadSavedGame (string name) {
		Refuse("load " + name);
		return null;
	}

	public void DeleteSavedGame (string name) {
		Refuse("delete " + name);
	}

	private static void Refuse (string action) {
		ISN_Logger.Log("Player is not signed in to Game Center, cannot " + action, LogType.Log);
	}
}
