using UnityEngine;

/// <summary>
/// Shows or hides an object's visuals.
/// </summary>
public interface IHideable {
	void Show();
	void Hide();
}
