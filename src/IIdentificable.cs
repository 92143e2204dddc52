using UnityEngine;

/// <summary>
/// Numeric identity of an object; managers assign it at spawn, so it has a setter.
/// </summary>
public interface IIdentificable {
	int ID { get; set; }
}
