using UnityEngine;

/// <summary>
/// Every camera property: size, distance, height and angle. Extending the narrower interfaces
/// makes the overloads taking it the better match for a type that implements them all.
/// </summary>
public interface ICameraFullProperties : ICameraTranslation, ICameraHeightDistance, ICameraSizeGet, ICameraAngle {
}
