/// <summary>
/// An effect laid on the floor: only x and z are given, the height is the effect's own.
/// </summary>
public interface IGroundEffect {
	void SetFloorPosition(float x, float z);
}
