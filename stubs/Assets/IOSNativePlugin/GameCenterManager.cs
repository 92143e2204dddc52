// Replacement for the iOS Native plugin's GameCenterManager, here only the sign-in state. There is no
// Game Center: the player is never signed in unless a test (or the Host) sets IsPlayerAuthenticated.
/// <summary>
/// Whether the player is signed in to Game Center.
/// </summary>
public static class GameCenterManager {
	/// <summary>
	/// False unless set; the setter is internal, for the tests and the Host.
	/// </summary>
	public static bool IsPlayerAuthenticated { get; internal set; }
}
