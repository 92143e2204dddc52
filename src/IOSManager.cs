using UnityEngine;

/// <summary>
/// The game's side of Game Center on iOS. Game Center takes scores only from a signed-in player:
/// while nobody is signed in a submission is refused and logged through the plugin's logger.
/// </summary>
public class IOSManager : Singleton<IOSManager>
{
	public string leaderboardID;

	private void Awake()
	{
		CacheSingleton(this);
	}

	public void SubmitLeaderboardScore()
	{
		if (GameCenterManager.IsPlayerAuthenticated == false)
		{
			ISN_Logger.Log("Cannot submit leaderboard score, player is not authenticated", LogType.Log);
			return;
		}
		GameCenterManager.ReportScore(Singleton<DataManager>.Instance.GetLeaderboardScore(), leaderboardID);
	}
}
