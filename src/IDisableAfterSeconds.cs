/// <summary>
/// Something that switches itself off once the given seconds have passed.
/// </summary>
public interface IDisableAfterSeconds {
	void DisableAfterSeconds(float seconds);
}
