/// <summary>
/// An element whose highlight can be switched on and off.
/// </summary>
public interface IHighlightable {
	void EnableHighlight();
	void DisableHighlight();
}
