/// <summary>
/// None is 0 and the default, for no side found.
/// </summary>
public enum Direction
{
	None = 0,
	Forward,
	Backward,
	Left,
	Right
}
