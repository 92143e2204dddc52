/*
 * Stores an integer id that can be read and written through IIdentificable.ID.
 */
using UnityEngine;

public class NumberAssigner : BaseBehaviour, IIdentificable {
  public int id;
  #region IIdentificable implementation

  public int ID {
    get {
      return this.id;
    }
    set {
      id = value;
    }
  }

  #endregion
}
