/// <summary>
/// Path lifecycle stages in order, from Created through queueing and processing to Returned.
/// </summary>
public enum PathState
{
	Created = 0,
	PathQueue,
	Processing,
	ReturnQueue,
	Returned
}
