/// <summary>
/// A light that can be switched on and off.
/// </summary>
public interface ILight {
	void TurnOn();
	void TurnOff();
}
