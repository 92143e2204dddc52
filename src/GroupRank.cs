/// <summary>
/// Rank of a ninja in its group; Unassigned is 0 and the default.
/// </summary>
public enum GroupRank
{
	Unassigned = 0
}
