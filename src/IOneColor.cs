using UnityEngine;

/// <summary>
/// Something shown in the single colour of its ID.
/// </summary>
public interface IOneColor {
	void SetColor(Color color);
}
