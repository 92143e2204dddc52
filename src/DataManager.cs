using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using SmartLocalization;

/// <summary>
/// Keeps the player's progress and settings (inGamePlayerData) in one JSON file under the persistent
/// data path. The first DataManager loaded lives for the whole run (its object carries
/// DontDestroyOnLoad), so a copy in a later scene gives way to it and unsaved changes are kept.
/// </summary>
public class DataManager : Singleton<DataManager>
{
	private const string fileName = "CompletePlayerData.json";

	/// <summary>
	/// The saved game's name in the cloud; DataManagerRelay deletes it under the same name.
	/// </summary>
	private const string cloudSaveName = "MFN_SaveGame";

	/// <summary>
	/// The basic stages are the scenes at build indexes 1 to basicStageCount; the menu is 0.
	/// </summary>
	public int basicStageCount = 5;

	public CompletePlayerData inGamePlayerData;

	private List<string> cloudSaves = new List<string>();

	private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, fileName); }
	}

	private void Awake()
	{
		if (ExistsNoSearch && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		CacheSingleton(this);
		LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
		Load();
	}

	/// <summary>
	/// The language the player chose is kept in the player's data.
	/// </summary>
	private void OnChangeLanguage(LanguageManager languageManager)
	{
		inGamePlayerData.currentLanguage = languageManager.LoadedLanguage;
	}

	/// <summary>
	/// What was set since the last save, such as a finished game, is kept when the player quits.
	/// </summary>
	private void OnApplicationQuit()
	{
		if (instance == this)
			Save();
	}

	#region Local file
	/// <summary>
	/// Writes the local file, and the cloud copy too while the player is signed in to Game Center.
	/// </summary>
	public void Save()
	{
		inGamePlayerData.timeSaved = DateTime.Now;
		string json = JsonSerializer.Serialize(inGamePlayerData, jsonOptions);
		File.WriteAllText(FilePath, json);

		if (GameCenterManager.IsPlayerAuthenticated)
		{
			SA.Common.Pattern.Singleton<ISN_GameSaves>.Instance.SaveGame(Encoding.UTF8.GetBytes(json), cloudSaveName);
		}
	}

	/// <summary>
	/// Without a save file the player starts fresh: one stage unlocked, no language chosen.
	/// </summary>
	public void Load()
	{
		if (File.Exists(FilePath))
		{
			inGamePlayerData = JsonSerializer.Deserialize<CompletePlayerData>(File.ReadAllText(FilePath), jsonOptions);
		}
		else
		{
			inGamePlayerData = new CompletePlayerData();
		}
		UseSavedLanguage();
	}

	/// <summary>
	/// The leaderboards' score: the basic stages' saved best times added up, in hundredths of a
	/// second.
	/// </summary>
	public long GetLeaderboardScore()
	{
		float total = 0f;
		for (int i = 1; i <= basicStageCount; i++)
		{
			total += inGamePlayerData.bestTimes[i];
		}
		return (long)Mathf.Round(total * 100f);
	}

	public void EraseAllData()
	{
		if (File.Exists(FilePath))
		{
			File.Delete(FilePath);
		}
		inGamePlayerData = new CompletePlayerData();
	}

	/// <summary>
	/// A language chosen earlier is loaded again; with none, the title asks for one.
	/// </summary>
	private void UseSavedLanguage()
	{
		if (!string.IsNullOrEmpty(inGamePlayerData.currentLanguage))
		{
			LanguageManager.Instance.ChangeLanguage(inGamePlayerData.currentLanguage);
		}
	}
	#endregion

	#region Cloud
	/// <summary>
	/// Asks the cloud for the saved games' names; the cloud refuses, and lists none, while the player
	/// is not signed in.
	/// </summary>
	public void FetchSavedGames()
	{
		cloudSaves = SA.Common.Pattern.Singleton<ISN_GameSaves>.Instance.FetchSavedGames();
	}

	/// <summary>
	/// Replaces the player's data with the cloud copy, when the cloud holds one, and keeps it in the
	/// local file as well.
	/// </summary>
	public void LoadCloudSave()
	{
		FetchSavedGames();
		if (!cloudSaves.Contains(cloudSaveName))
		{
			return;
		}

		byte[] data = SA.Common.Pattern.Singleton<ISN_GameSaves>.Instance.LoadSavedGame(cloudSaveName);
		inGamePlayerData = JsonSerializer.Deserialize<CompletePlayerData>(Encoding.UTF8.GetString(data), jsonOptions);
		UseSavedLanguage();
		Save();
	}
	#endregion

	#region Progress
	/// <summary>
	/// Completing the active stage unlocks the one after it; replaying an earlier stage unlocks
	/// nothing new. currentLevel follows the furthest unlocked stage, so a non-zero value means the
	/// player has progress to continue.
	/// </summary>
	public void UnlockNextLevel()
	{
		int completedStage = SceneManager.GetActiveScene().buildIndex;
		int nextStage = Mathf.Min(completedStage + 1, basicStageCount);

		inGamePlayerData.completedBasicStages = Mathf.Max(inGamePlayerData.completedBasicStages, completedStage);
		if (nextStage > inGamePlayerData.unlockedBasicStages)
		{
			inGamePlayerData.unlockedBasicStages = nextStage;
			inGamePlayerData.currentLevel = nextStage;
		}
	}

	public void UnlockAllLevels()
	{
		inGamePlayerData.unlockedBasicStages = basicStageCount;
		inGamePlayerData.currentLevel = basicStageCount;
	}

	/// <summary>
	/// Keeps the lowest time per level index; 0 means the level has no time yet.
	/// </summary>
	public void SetBestTime(int levelIndex, float time)
	{
		float bestTime = inGamePlayerData.bestTimes[levelIndex];
		if (time > 0f && (bestTime <= 0f || time < bestTime))
		{
			inGamePlayerData.bestTimes[levelIndex] = time;
		}
	}

	/// <summary>
	/// The build index of the furthest unlocked stage (stage n is at build index n).
	/// </summary>
	public int GetMaximumUnlockedLevel()
	{
		return inGamePlayerData.unlockedBasicStages;
	}
	#endregion
}
