using UnityEngine;

/// <summary>
/// Colour of a laser; SetRGB changes only red, green and blue, so the laser's alpha is kept.
/// </summary>
public interface ILaserColor {
	Color BaseColor { get; }

	void SetRGB(Color color);
}
