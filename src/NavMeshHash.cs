/// <summary>
/// Nav mesh area indices. Callers shift them into an area mask, for example 1 << Walkable.
/// </summary>
public static class NavMeshHash
{
	/// <summary>
	/// Unity's built-in Walkable area.
	/// </summary>
	public const int Walkable = 0;
}
