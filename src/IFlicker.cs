/// <summary>
/// A light whose flicker can be switched on and off.
/// </summary>
public interface IFlicker {
	void TurnOnFlicker();
	void TurnOffFlicker();
}
