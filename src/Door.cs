/*
 * Door driven through the Animator's Open bool and gated by a stored priority and a list of
 * registered activators. Open runs the animation only while at least one activator is registered.
 * Close is refused while its priority is below the stored one or any activator remains. The two
 * completion handlers rebuild the navigation grid over the door collider's bounds and only then
 * update isOpen, so IsOpen changes after the animation, not when it is requested.
 */
using System.Collections.Generic;

using UnityEngine;

[SelectionBase]
public class Door : BaseBehaviour, IDoor
{
  #region '' IMPLEMENTED PROPERTIES ''

  public   bool IsOpen     { get{ return isOpen; } }
  public   int  ID         { get{ return id;     } set { id = value; } }
  public string Identifier { get { return "Door"; } }
  public   bool IsDebugable   { get { return isDebugable; } }

  #endregion

  #region '' FIELDS ''

  private Animator        animator;
  private BoxCollider     doorCollider;
  private Priority        priority; 
  private IDebug             iDebug;
  public    bool        isDebugable;

  private bool                isOpen; 
  public Target               target;  
  public int                    id;
  public List<IDoorActivator> iDoorActivators= new List<IDoorActivator>();

  public AudioSource openDoor;
  public AudioSource closeDoor;

  #endregion

  #region '' UNITY METHODS ''

  private void Awake()
  {
    // Begins with no activators, so every Open is refused until AddOpener registers one.
    iDoorActivators.Clear ();

    animator     = GetComponent<Animator>     ();
    doorCollider = GetComponentInChildren<BoxCollider>();
    iDebug       = GetComponent<IDebug>       ();

    priority     = Priority.Low;
  }

  private void Start()
  {
    if ( uteGLOBAL3dMapEditor.isEditorRunning )
    { return;  }
  }

  #endregion

  #region '' EVENT METHODS ''

  private void OnOpenAnimationComplete()
  {
    UpdateNavGrid();
    isOpen = true;
  }

  private void OnCloseAnimationComplete()
  {
    // Called only from outside this class; after a close finishes, it also drops the stored
    // priority back to Low.
    UpdateNavGrid();
    isOpen = false;
    
    priority = Priority.Low;
  }
  [ContextMenu("Update navgrid")]
  private void UpdateNavGrid()
  {
    if ( Singleton<NavigationManager>.Exists )
    {
      Singleton<NavigationManager>.Instance.UpdateNavigationGrid(doorCollider.bounds);
    }
  }

  #endregion

  #region '' PUBLIC METHODS ''

  public void Open(Priority priority)
  {
    // The stored priority only rises here, and it rises before the activator check, so a refused
    // Open still leaves it raised; a later Close then needs at least that priority until a close
    // succeeds or Reset runs.
    if ( priority >= this.priority )
    { this.priority = priority; }

    if ( iDoorActivators.Count == 0 )
    {
      if ( isDebugable )
      { iDebug.Log(this, "Open request failed by activatorcount"); }

      return;
    }

    if ( isDebugable )
    { iDebug.Log(this, "Open request succeeded");  }

    animator.SetBool(AnimatorHash.Open, true);
    openDoor.Play();
  }

  public void Close(Priority priority)
  {
    if ( priority < this.priority )
    {
      if ( isDebugable )
      { iDebug.Log(this, "Close request failed by priority"); }

      return;
    }

    // Example: stored High with no activators. Close(Low) fails the priority check, while
    // Close(High) passes and resets the priority to Low.
    if ( iDoorActivators.Count > 0 )
    {
      if ( isDebugable )
      { iDebug.Log(this, "Close request failed by activatorCount"); }
      
      return;
    }

    this.priority = Priority.Low;

    if ( isDebugable )
    { iDebug.Log(this, "Close request succeeded"); }

    animator.SetBool(AnimatorHash.Open, false);
    closeDoor.Play();
  }

  public void AddOpener(IDoorActivator iDoorActivator)
  {
    iDoorActivators.SafeAdd(iDoorActivator);
  }

  public void RemoveOpener(IDoorActivator iDoorActivator)
  {
    iDoorActivators.SafeRemove(iDoorActivator);
  }

  public Target GetTarget()
  {
    return target;
  }

  public void Reset()
  {
    iDoorActivators.Clear();
    priority = Priority.Low;
  }

  #endregion
  }
