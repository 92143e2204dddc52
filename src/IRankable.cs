using UnityEngine;

/// <summary>
/// Rank of a ninja within its group.
/// </summary>
public interface IRankable {
	GroupRank Rank { get; }
}
