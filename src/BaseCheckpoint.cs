/*
 * Abstract component that meets ICheckpoint by leaving all members abstract, so subclasses supply
 * activation state, ID, transform, per-id ninja positions and showing or hiding of the checkpoint
 * and its glyphs.
 */
using UnityEngine;

public abstract class BaseCheckpoint : MonoBehaviour, ICheckpoint
{
  #region IHideable and ICheckpoint governed properties

  public abstract bool IsActivated { get; set; }

  public abstract int ID { get; }

  public abstract Transform Tf { get; }

  #endregion

  #region INinjaPositions governed methods

  public abstract Transform GetNinjaPosition(int id);

  #endregion

  #region IHideable governed methods

  public abstract void Show();

  public abstract void Hide();

  public abstract void ShowGlyph(int id);

  public abstract void HideGlyph(int id);

  #endregion
}
