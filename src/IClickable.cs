/// <summary>
/// A button that can be made clickable or not.
/// </summary>
public interface IClickable {
	void SetClickable(bool state);
}
