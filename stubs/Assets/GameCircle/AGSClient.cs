// Replacement for Amazon GameCircle's AGSClient, here only the overlay and the leaderboards' scores.
// There is no GameCircle: a request for the overlay and a submitted score are counted and logged.
using UnityEngine;

public static class AGSClient {
	/// <summary>
	/// How many times the overlay has been asked for since the program started.
	/// </summary>
	public static int OverlayRequestCount { get; private set; }

	/// <summary>
	/// Asks for the GameCircle overlay: counts the request and logs it.
	/// </summary>
	public static void ShowGameCircleOverlay () {
		OverlayRequestCount++;
		Debug.Log("AGSClient: GameCircle overlay requested");
	}

	/// <summary>
	/// How many scores have been submitted since the program started.
	/// </summary>
	public static int ScoreSubmissionCount { get; private set; }

	/// <summary>
	/// Submits a score to a leaderboard: counts the submission and logs it with its value.
	/// </summary>
	public static void SubmitScore (string leaderboardID, long score) {
		ScoreSubmissionCount++;
		Debug.Log("AGSClient: score " + score + " submitted to leaderboard " + leaderboardID);
	}
}
