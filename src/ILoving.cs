using UnityEngine;

/// <summary>
/// A guard's love for an ILoveable; OnComplete is raised when it ends.
/// </summary>
public interface ILoving {
	event MonoAction OnComplete;

	ILoveable ObjectToLove { get; set; }
	bool Enabled { get; set; }
}
