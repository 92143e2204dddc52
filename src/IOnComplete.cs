using UnityEngine;

/// <summary>
/// Marks a component that reports the end of its action through an OnComplete event.
/// </summary>
public interface IOnComplete {
}
