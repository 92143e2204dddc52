using UnityEngine;

/// <summary>
/// Switches a component on and off through a property; implementers may report enabled a little
/// longer than the component itself is.
/// </summary>
public interface IEnablable {
	bool Enabled { get; set; }
}
