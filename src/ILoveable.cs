using UnityEngine;

/// <summary>
/// A noise maker guards may fall in love with; IsShowingLove tells them when to stop.
/// </summary>
public interface ILoveable {
	bool IsLoveable { get; set; }
	bool IsShowingLove { get; }
}
