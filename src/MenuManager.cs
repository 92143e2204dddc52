using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the menu side of level loading: the level buttons open as far as the player has unlocked,
/// and a chosen level loads by build index once the loading screen fully covers the menu.
/// </summary>
public class MenuManager : Singleton<MenuManager>
{
	public SelectLevelButtonMenu[] levelButtons;

	/// <summary>
	/// The unlocked count the buttons were last set for; -1 before the first pass.
	/// </summary>
	private int shownUnlockedLevel = -1;
	private bool isLoading;


	private void Awake()
	{
		CacheSingleton(this);
	}

	/// <summary>
	/// The menu's music: its own clips, or the completed game's.
	/// </summary>
	private void Start()
	{
		Singleton<MusicManager>.Instance.AssignCurrentLevelClip();
	}

	/// <summary>
	/// Unlocking or erasing while the menu is open changes the count, and the buttons follow it on
	/// the next frame.
	/// </summary>
	private void Update()
	{
		int unlockedLevel = Singleton<DataManager>.Instance.GetMaximumUnlockedLevel();
		if (unlockedLevel == shownUnlockedLevel)
		{
			return;
		}

		shownUnlockedLevel = unlockedLevel;
		for (int i = 0; i < levelButtons.Length; i++)
		{
			levelButtons[i].SetClickable(levelButtons[i].ID <= unlockedLevel);
		}
	}

	/// <summary>
	/// Only the first request loads; later taps while the loading screen comes up are ignored.
	/// </summary>
	public void LoadLevel(int level)
	{
		if (isLoading)
		{
			return;
		}

		isLoading = true;
		StartCoroutine(LoadLevelBehindLoadingScreen(level));
	}

	private IEnumerator LoadLevelBehindLoadingScreen(int level)
	{
		Singleton<LoadingScreen>.Instance.Show();

		// The scene switches only once the menu is fully hidden.
		while (!Singleton<LoadingScreen>.Instance.IsCompletelyBlocking)
		{
			yield return null;
		}

		SceneManager.LoadScene(level);
	}
}
