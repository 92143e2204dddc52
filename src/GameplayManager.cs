using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs a level from its start to its end. It begins, once the level's story (if it opens with one)
/// has played or been skipped, with the opening LevelSettings chooses, then the camera follows the
/// spawn tube while it drops the ninjas, and play starts: the camera follows the current ninja and
/// the enemies set off. While playing, the level time counts in game time. The end comes once: the
/// progress is saved, the ninjas walk to their spots in the goal tube, the tube takes them, the
/// closing shot LevelSettings chooses plays, and the times panel shows. A death respawns the ninjas
/// at their checkpoints; a manual restart reloads the level.
/// </summary>
public class GameplayManager : Singleton<GameplayManager> {
	/// <summary>
	/// Raised when a restart begins, before the level goes; static, so subscribers from an earlier
	/// load stay subscribed and must check they still exist.
	/// </summary>
	public static event MonoAction OnRestartingLevel;

	/// <summary>
	/// Real seconds the intro shot zooms in before the ninjas drop in.
	/// </summary>
	[Header("Level begin")]
	public float introTime = 2f;
	/// <summary>
	/// Set to cut the intro shot short.
	/// </summary>
	public bool skipCameraRequest;

	/// <summary>
	/// Real seconds the closing screenshot holds the view without the HUD.
	/// </summary>
	[Header("Level complete")]
	public float screenshotTime = 2f;

	/// <summary>
	/// Real seconds the death shows before the level reloads, unless the restart is instant.
	/// </summary>
	[Header("Restart")]
	public float restartDelay = 1.5f;

	/// <summary>
	/// Whether a ninja left behind joins the group when walked into; tutorials turn it off while
	/// they teach leaving ninjas behind.
	/// </summary>
	public bool useMinionPickup = true;

	[Header("Times")]
	public float levelTime;
	/// <summary>
	/// The saved best time of this level, 0 when it has none; a faster end replaces it.
	/// </summary>
	public float bestLevelTime;

	private bool isPlaying;
	private bool isEndingLevel;
	private bool isRestarting;
	private bool isNewBestTime;

	/// <summary>
	/// Play stopped from outside (the final level's ending) keeps the best time as End does.
	/// </summary>
	public bool IsPlaying {
		get { return isPlaying; }
		set {
			if (isPlaying && !value) {
				UpdateBestTime();
			}
			isPlaying = value;
		}
	}

	public bool IsEndingLevel {
		get { return isEndingLevel; }
	}

	void Awake() {
		CacheSingleton(this);
	}

	void Start() {
		Singleton<MusicManager>.Instance.AssignCurrentLevelClip();
		levelTime = 0f;
		bestLevelTime = Singleton<DataManager>.Instance.inGamePlayerData.bestTimes[SceneManager.GetActiveScene().buildIndex];
		StartCoroutine(LevelBeginRoutine());
	}

	void Update() {
		if (isPlaying) {
			levelTime += Time.deltaTime;
		}
	}

	#region Level begin
	private IEnumerator LevelBeginRoutine() {
		// The level's parts start first.
		yield return null;

		// STORY: a level that opens with a story waits until it has played or been skipped, then
		// lifts the loading block a skip left over the view.
		if (Singleton<StoryScene>.Exists) {
			while (Singleton<StoryScene>.Instance.IsPlayingAnimation) {
				yield return null;
			}
		}
		if (Singleton<LoadingScreen>.Exists) {
			Singleton<LoadingScreen>.Instance.Hide();
		}

		// INTRO SHOT, as the level's settings choose it: the whole level, its goal, or the one then
		// the other, each held introTime real seconds with the settings' zoom; then the camera
		// glides down to the spawn tube. Skip (or no shot) starts at the tube.
		LevelSettings levelSettings = Singleton<LevelSettings>.Instance;
		MasterCamera masterCamera = Singleton<MasterCamera>.Instance;
		int beginAction = (int)levelSettings.onLevelBeginAction;
		if ((beginAction & (int)OnLevelBeginEvent.ShowLevel) != 0) {
			masterCamera.MoveToCenterPositionInstant();
			yield return StartCoroutine(IntroShotRoutine(levelSettings.zoomAction));
		}
		if ((beginAction & (int)OnLevelBeginEvent.ShowGoal) != 0) {
			masterCamera.MoveToGoalPositionInstant();
			yield return StartCoroutine(IntroShotRoutine(levelSettings.zoomAction));
		}
		if ((beginAction & (int)OnLevelBeginEvent.ShowLevelAndGoal) != 0) {
			masterCamera.MoveToStart();
			while (!masterCamera.IsCameraAtPosition && !skipCameraRequest) {
				yield return null;
			}
		}
		skipCameraRequest = false;
		masterCamera.MoveToSpawnPositionInstant();

		// SPAWN: the camera follows the tube while it drops the ninjas; StartLevel turns itself
		// off once its animation is complete.
		masterCamera.FollowObject(GetSpawnPosition);
		Singleton<StartLevel>.Instance.enabled = true;
		while (Singleton<StartLevel>.Instance.enabled) {
			yield return null;
		}

		// PLAY: the ninjas are out of the tube, so the level's tutorial goes on, as after a ninja's
		// own spawn, and the level's enemies take their routes and set off.
		masterCamera.FollowNinja();
		if (Singleton<TutorialBase>.ExistsNoSearch) {
			Singleton<TutorialBase>.Instance.enabled = true;
		}
		List<IEnemyManager<BaseRoute>> enemyManagers = GetEnemyManagers();
		for (int i = 0; i < enemyManagers.Count; i++) {
			enemyManagers[i].InitializeAndFindEnemies();
			enemyManagers[i].InstantiateEnemiesIfNeeded();
			enemyManagers[i].ShowRelevantEnemies();
			enemyManagers[i].EnableRelevantEnemies();
		}
		isPlaying = true;
	}

	/// <summary>
	/// The level's enemy managers: guards, robots and bombs.
	/// </summary>
	private List<IEnemyManager<BaseRoute>> GetEnemyManagers() {
		List<IEnemyManager<BaseRoute>> enemyManagers = new List<IEnemyManager<BaseRoute>>();
		MonoBehaviour[] behaviours = FindObjectsOfType<MonoBehaviour>();
		for (int i = 0; i < behaviours.Length; i++) {
			IEnemyManager<BaseRoute> enemyManager = behaviours[i] as IEnemyManager<BaseRoute>;
			if (enemyManager != null) {
				enemyManagers.Add(enemyManager);
			}
		}
		return enemyManagers;
	}

	/// <summary>
	/// One still shot of the intro: the camera zooms as set while introTime real seconds pass, or
	/// until the shot is skipped.
	/// </summary>
	private IEnumerator IntroShotRoutine(ZoomAction zoomAction) {
		Singleton<MasterCamera>.Instance.SetZoomInState(true, zoomAction, null);
		float introTimeCnt = 0f;
		while (introTimeCnt < introTime && !skipCameraRequest) {
			introTimeCnt += Time.unscaledDeltaTime;
			yield return null;
		}
		Singleton<MasterCamera>.Instance.SetZoomInState(false, zoomAction, null);
	}

	private Vector3 GetSpawnPosition() {
		return Singleton<StartLevel>.Instance.Tf.position;
	}
	#endregion

	#region Level end
	/// <summary>
	/// Only the first call ends the level; the time stops and the progress is saved at once.
	/// </summary>
	public void End() {
		if (isEndingLevel) {
			return;
		}
		isEndingLevel = true;
		isPlaying = false;
		UpdateBestTime();

		Singleton<DataManager>.Instance.UnlockNextLevel();
		Singleton<DataManager>.Instance.SetBestTime(SceneManager.GetActiveScene().buildIndex, bestLevelTime);
		Singleton<DataManager>.Instance.Save();

		StartCoroutine(LevelCompleteRoutine());
	}

	private void UpdateBestTime() {
		isNewBestTime = bestLevelTime <= 0f || levelTime < bestLevelTime;
		if (isNewBestTime) {
			bestLevelTime = levelTime;
		}
	}

	private IEnumerator LevelCompleteRoutine() {
		// WALK NINJAS TO THEIR SPOTS IN THE GOAL TUBE, in the goal shot
		Singleton<MasterCamera>.Instance.MoveToEnd();
		Singleton<MinionManager>.Instance.EndLevelNinjas(true);
		while (!AreNinjasInPosition()) {
			yield return null;
		}

		// THE TUBE TAKES THEM: EndLevel turns itself off once its descent has played.
		Singleton<EndLevel>.Instance.enabled = true;
		while (Singleton<EndLevel>.Instance.enabled) {
			yield return null;
		}

		// CLOSING SHOT, as the level's settings choose it: the whole level, or the view without
		// the HUD held screenshotTime real seconds.
		switch (Singleton<LevelSettings>.Instance.onLevelCompleteAction) {
			case OnLevelCompleteEvent.ShowLevel:
				Singleton<MasterCamera>.Instance.MoveToCenterLevelComplete();
				while (!Singleton<MasterCamera>.Instance.IsCameraAtPosition) {
					yield return null;
				}
				break;
			case OnLevelCompleteEvent.TakeScreenshot:
				Singleton<ScreenshotSequence>.Instance.enabled = true;
				yield return Yielders.GetRealTime(screenshotTime);
				Singleton<ScreenshotSequence>.Instance.enabled = false;
				break;
		}

		// TIMES AND REWARD
		Singleton<InGameEndLevelControlLEGACY>.Instance.enabled = true;
		if (isNewBestTime) {
			Singleton<RewardElementUI>.Instance.Show();
		}
	}

	private bool AreNinjasInPosition() {
		for (int i = 0; i < Singleton<MinionManager>.Instance.minionsAll.Count; i++) {
			IPositionAchived iPositionAchived = Singleton<MinionManager>.Instance.minionsAll[i].GetComponent<IPositionAchived>();
			if (iPositionAchived != null && !iPositionAchived.IsPositionAchived) {
				return false;
			}
		}
		return true;
	}
	#endregion

	#region Restart
	/// <summary>
	/// Only the first call restarts; a kill that takes the other ninjas along asks again for each.
	/// showMurderedPosition turns the camera to the killed ninja when it was not the one followed;
	/// instant reloads without showing the death.
	/// </summary>
	public void Restart(bool showMurderedPosition, bool instant, KillType killType, IIdentificable murdererIdentificable) {
		if (isRestarting || isEndingLevel) {
			return;
		}
		isRestarting = true;
		isPlaying = false;

		if (OnRestartingLevel != null) {
			OnRestartingLevel();
		}

		if (showMurderedPosition) {
			Singleton<MasterCamera>.Instance.MoveToMurderedPosition();
		}

		StartCoroutine(RestartRoutine(instant, killType));
	}

	/// <summary>
	/// A manual restart starts the level over; a death sends the enemies back to their
	/// spawnpoints (switched off, hidden, moved and shown again) and respawns the ninjas in place,
	/// each at the checkpoint it last passed, and play goes on, the enemies with it, once the
	/// checkpoints have spawned them.
	/// </summary>
	private IEnumerator RestartRoutine(bool instant, KillType killType) {
		if (!instant) {
			yield return Yielders.GetRealTime(restartDelay);
		}
		if (killType == KillType.ManualRestart || !CheckpointManager.Exists) {
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
			yield break;
		}
		List<IEnemyManager<BaseRoute>> enemyManagers = GetEnemyManagers();
		for (int i = 0; i < enemyManagers.Count; i++) {
			enemyManagers[i].DisableAllEnemies();
		}
		for (int i = 0; i < enemyManagers.Count; i++) {
			while (!enemyManagers[i].AreEnemiesReadyToReset()) {
				yield return null;
			}
			enemyManagers[i].HideAllEnemies();
		}
		for (int i = 0; i < enemyManagers.Count; i++) {
			while (!enemyManagers[i].AreEnemiesHidden()) {
				yield return null;
			}
			enemyManagers[i].MoveToSpawnPoint();
			enemyManagers[i].ShowRelevantEnemies();
		}
		List<GameObject> ninjas = Singleton<MinionManager>.Instance.minionsAll;
		for (int i = 0; i < ninjas.Count; i++) {
			ninjas[i].GetComponent<DeathMinion>().Resurrect();
		}
		Singleton<DragManager>.Instance.Reset();
		Singleton<CheckpointManager>.Instance.SpawnWithCurrentCheckpoints();
		while (Singleton<CheckpointManager>.Instance.IsSpawning()) {
			yield return null;
		}
		Singleton<MasterCamera>.Instance.FollowNinja();
		for (int i = 0; i < enemyManagers.Count; i++) {
			enemyManagers[i].EnableRelevantEnemies();
		}
		isRestarting = false;
		isPlaying = true;
	}
	#endregion

	#region Loading
	public void LoadLevel(string sceneName) {
		isPlaying = false;
		SceneManager.LoadScene(sceneName);
	}

	/// <summary>
	/// After the last level in the build the menu loads.
	/// </summary>
	public void LoadNextLevel() {
		isPlaying = false;
		int nextLevel = SceneManager.GetActiveScene().buildIndex + 1;
		if (nextLevel < SceneManager.sceneCountInBuildSettings) {
			SceneManager.LoadScene(nextLevel);
		} else {
			SceneManager.LoadScene(ValueHash.menuString);
		}
	}
	#endregion
}
