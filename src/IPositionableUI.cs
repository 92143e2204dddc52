/// <summary>
/// The wheel slot a head sits in; slot 0 is the selected ninja.
/// </summary>
public interface IPositionableUI {
	int CurrentPosition { get; }
}
