using UnityEngine;

/// <summary>
/// The game's side of the Android stores. Amazon builds have GameCircle (its overlay and
/// leaderboards); other builds have neither, so their GameCircle button stays inert and no score is
/// submitted.
/// </summary>
public class AndroidManager : Singleton<AndroidManager>
{
	public bool isAmazonBuild;

	public bool IsAmazonBuild
	{
		get { return isAmazonBuild; }
	}

	private void Awake()
	{
		CacheSingleton(this);
	}

	public void SubmitLeaderboardScore()
	{
		if (!isAmazonBuild)
		{
			return;
		}
	}
}
