using UnityEngine;

/// <summary>
/// A noise maker guards may like.
/// </summary>
public interface ILikeable {
	bool IsLikeable { get; }
}
