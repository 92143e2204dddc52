/// <summary>
/// A head turned around the wheel: its angle now and the angle of its starting slot.
/// </summary>
public interface IRotatableUI {
	float CurrentAngle { get; }
	float BaseAngle { get; }
}
