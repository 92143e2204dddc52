/*
 * Singleton that records its position in Awake with y set to zero, and exposes that fixed value as
 * IPosition.Position.
 */
using UnityEngine;

public class TurcusSpawn : Singleton<TurcusSpawn>, IPosition
{
  #region IPosition implementation

  public Vector3 Position {
    get {
      return position;
    }
  }

  #endregion
  private Vector3 position;

  void Awake() {
    position = transform.position;
    position.y = 0;
    CacheSingleton(this);
  }
}
