// Replacement for the iOS Native plugin's GameCenterManager, here only the sign-in state and score
// reports. There is no Game Center: the player is never signed in, so a report is refused.
/// <summary>
/// Whether the player is signed in to Game Center.
/// </summary>
public static class GameCenterManager {
	/// <summary>
	/// Always false.
	/// </summary>
	public static bool IsPlayerAuthenticated { get { return false; } }

	/// <summary>
	/// Refused and logged: nobody is signed in.
	/// </summary>
	public static void ReportScore (long score, string leaderboardID) {
		ISN_Logger.Log("Player is not signed in to Game Center, cannot report score " + score, UnityEngine.LogType.Log);
	}
}
