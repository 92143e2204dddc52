using UnityEngine;

/// <summary>
/// Marks a manager of enemies that walk routes of type TRoute; it declares nothing itself.
/// </summary>
public interface IEnemyManager<TRoute> {
}
