// Replacement for the UniAndroidPermission plugin: whether the app holds an Android permission. There
// is no Android: every permission is granted.
public static class UniAndroidPermission {
	/// <summary>
	/// Always true.
	/// </summary>
	public static bool IsPermitted (AndroidPermission permission) {
		return true;
	}
}
