// Replacement for Amazon GameCircle's AGSClient, here only the overlay. There is no GameCircle: a
// request for the overlay is counted and logged.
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
}
