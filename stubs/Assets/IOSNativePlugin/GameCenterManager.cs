// Replacement for the iOS Native plugin's GameCenterManager, here only the sign-in state. There is no
// Game Center: the player is never signed in.
/// <summary>
/// Whether the player is signed in to Game Center.
/// </summary>
public static class GameCenterManager {
	/// <summary>
	/// Always false.
	/// </summary>
	public static bool IsPlayerAuthenticated { get { return false; } }
}
