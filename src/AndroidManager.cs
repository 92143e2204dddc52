using UnityEngine;

/// <summary>
/// The game's side of the Android stores. Amazon builds have GameCircle (its overlay and
/// leaderboards); other builds have neither, so their GameCircle button stays inert and no score is
/// submitted.
/// </summary>
public class AndroidManager : Singleton<AndroidManager>
{
	public bool isAmazonBuild;
	public string leaderboardID;

	public bool IsAmazonBuild
	{
		get { return isAmazonBuild; }
	}

	private void Awake()
	{
		CacheSingleton(this);
	}

	/// <summary>
	/// An Amazon build submits the score the saved best times give to the GameCircle leaderboard.
	/// </summary>
	public void SubmitLeaderboardScore()
	{
		if (!isAmazonBuild)
		{
			return;
		}
		AGSClient.SubmitScore(leaderboardID, Singleton<DataManager>.Instance.GetLeaderboardScore());
	}
}
