// Replacement for the iOS Native plugin's ISN_GameSaves: the iCloud saved games. The cloud is a folder
// named "cloud" under Application.persistentDataPath, one file per saved game named after it. There is
// no sign-in service: while GameCenterManager.IsPlayerAuthenticated is false every call only logs that
// the player is not signed in.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Saves, lists, loads and deletes saved games by name. Reached through
/// SA.Common.Pattern.Singleton&lt;ISN_GameSaves&gt;.Instance.
/// </summary>
public class ISN_GameSaves : SA.Common.Pattern.Singleton<ISN_GameSaves> {
	private static string CloudFolder {
		get { return Path.Combine(Application.persistentDataPath, "cloud"); }
	}

	/// <summary>
	/// Stores data as the saved game name, replacing any earlier one of that name.
	/// </summary>
	public void SaveGame (byte[] data, string name) {
		if (!IsSignedIn("save " + name)) {
			return;
		}
		Directory.CreateDirectory(CloudFolder);
		File.WriteAllBytes(Path.Combine(CloudFolder, name), data);
	}

	/// <summary>
	/// The names of the saved games, in name order; empty when there are none or the player is not
	/// signed in.
	/// </summary>
	public List<string> FetchSavedGames () {
		List<string> names = new List<string>();
		if (!IsSignedIn("fetch saved games")) {
			return names;
		}
		if (Directory.Exists(CloudFolder)) {
			foreach (string file in Directory.GetFiles(CloudFolder)) {
				names.Add(Path.GetFileName(file));
			}
			names.Sort(System.StringComparer.Ordinal);
		}
		return names;
	}

	/// <summary>
	/// The data of the saved game name, or null when there is no such game or the player is not
	/// signed in.
	/// </summary>
	public byte[] LoadSavedGame (string name) {
		if (!IsSignedIn("load " + name)) {
			return null;
		}
		string path = Path.Combine(CloudFolder, name);
		return File.Exists(path) ? File.ReadAllBytes(path) : null;
	}

	/// <summary>
	/// Deletes the saved game name; a name with no saved game is left alone.
	/// </summary>
	public void DeleteSavedGame (string name) {
		if (!IsSignedIn("delete " + name)) {
			return;
		}
		string path = Path.Combine(CloudFolder, name);
		if (File.Exists(path)) {
			File.Delete(path);
		}
	}

	private static bool IsSignedIn (string action) {
		if (GameCenterManager.IsPlayerAuthenticated) {
			return true;
		}
		ISN_Logger.Log("Player is not signed in to Game Center, cannot " + action, LogType.Log);
		return false;
	}
}
