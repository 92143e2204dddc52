/// <summary>
/// One world axis; X is 0 and the default.
/// </summary>
public enum Axis
{
	X = 0,
	Y,
	Z
}
