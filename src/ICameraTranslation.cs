using UnityEngine;

/// <summary>
/// Where the camera sits around its target: distance, height and angle, without the size.
/// </summary>
public interface ICameraTranslation : ICameraHeightDistance, ICameraAngle {
}
