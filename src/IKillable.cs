using UnityEngine;

/// <summary>
/// Something that can be killed, outright or by a fall; Enabled is true while its death is running.
/// </summary>
public interface IKillable {
	bool Enabled { get; }
	Transform Murderer { get; }

	void Kill(Transform murderer, KillType killType, IIdentificable murdererIdentificable);
	void KillWithFall(Transform murderer);
}
