/// <summary>
/// Path result states; NotCalculated is zero, so a new value starts as uncalculated.
/// </summary>
public enum PathCompleteState
{
	NotCalculated = 0,
	Error,
	Complete,
	Partial
}
