/// <summary>
/// An element that sits in a grid cell.
/// </summary>
public interface IGrid {
	int Row { get; }
	int Column { get; }
}
