/// <summary>
/// The id of the ninja a UI element stands for.
/// </summary>
public interface IIdentificableUI {
	int ID { get; }
}
