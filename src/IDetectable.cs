using UnityEngine;

/// <summary>
/// Whether enemies can detect this object at the moment.
/// </summary>
public interface IDetectable {
	bool IsDetectable { get; set; }
}
