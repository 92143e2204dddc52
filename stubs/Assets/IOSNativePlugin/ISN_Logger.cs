// Replacement for the iOS Native plugin's ISN_Logger: the plugin's log, printed through Unity's Debug
// with an "ISN" prefix.
using UnityEngine;

public static class ISN_Logger {
	/// <summary>
	/// Prints "ISN: message" at the level logType gives: errors, asserts and exceptions as errors,
	/// warnings as warnings, the rest as plain logs.
	/// </summary>
	public static void Log (string message, LogType logType) {
		string text = "ISN: " + message;
		switch (logType) {
		case LogType.Error:
		case LogType.Assert:
		case LogType.Exception:
			Debug.LogError(text);
			break;
		case LogType.Warning:
			Debug.LogWarning(text);
			break;
		default:
			Debug.Log(text);
			break;
		}
	}
}
