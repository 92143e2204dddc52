/// <summary>
/// The ninjas' IDs, as their IIdentificable.ID reports them.
/// </summary>
public static class IDHash
{
	public const int PINK = 0;
	public const int TURCUS = 1;
	public const int YELLOW = 2;
}
