/// <summary>
/// An effect that spans from one target to another.
/// </summary>
public interface IRangedEffect {
	void Initialize(Target startPosition, Target endPosition);
}
