// Replacement for the UniAndroidPermission plugin: whether the app holds an Android permission. There
// is no Android: every permission is granted unless a test (or the Host) sets it otherwise.
using System.Collections.Generic;

public static class UniAndroidPermission {
	private static readonly HashSet<AndroidPermission> denied = new HashSet<AndroidPermission>();

	/// <summary>
	/// True unless SetPermitted has taken the permission away.
	/// </summary>
	public static bool IsPermitted (AndroidPermission permission) {
		return !denied.Contains(permission);
	}

	/// <summary>
	/// Grants or takes away permission; for the tests and the Host.
	/// </summary>
	internal static void SetPermitted (AndroidPermission permission, bool permitted) {
		if (permitted) {
			denied.Remove(permission);
		} else {
			denied.Add(permission);
		}
	}
}
