using UnityEngine;

/// <summary>
/// Told about every ninja that touches it, with that ninja's identity and group.
/// </summary>
public interface IDetectingIdentificable {
	bool Enabled { set; }

	void Detected(IIdentificable iIdentificable, IGroupable iGroupable);
}
