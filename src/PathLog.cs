/// <summary>
/// Path logging levels, where None is zero and therefore the default value.
/// </summary>
public enum PathLog
{
	None = 0,
	Normal,
	Heavy,
	InGame,
	OnlyErrors
}
