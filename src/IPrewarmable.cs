/// <summary>
/// A pooled effect that can be shown once out of sight so its first real use does not stall.
/// </summary>
public interface IPrewarmable {
	void Prewarm();
}
