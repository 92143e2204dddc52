using UnityEngine;

/// <summary>
/// Movement trails of a ninja; disabling fades them out.
/// </summary>
public interface ITrail {
	bool Enabled { get; set; }
}
