/*
 * Tracks which colliders are inside this trigger and drives the Enabled flag of the parent's
 * IDoorActivator. Enabled goes on when a collider enters an empty set and goes off once the set
 * becomes empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class StepperTrigger : BaseBehaviour, IResetable, ITriggerHolder {
  private IDoorActivator stepper;
	
  public List<Collider> allColliders = new List<Collider>();

  private IDebug iDebug;
  private IDebugable iDebugable;

  void Awake() {
    stepper = transform.parent.GetComponent<IDoorActivator>();
    iDebugable = transform.parent.GetComponent<IDebugable>();
    iDebug = transform.parent.GetComponent<IDebug>();
  }

  void OnTriggerEnter(Collider other) {
    if (iDebugable.IsDebugable)
      iDebug.Log(iDebugable, "Enter " + other);

    // The emptiness check comes before the add, so Enabled is switched on only when the set was
    // empty.
    if(allColliders.IsEmpty()) {
      stepper.Enabled = true;
    }
    if(!allColliders.Contains(other)) {
      allColliders.Add(other);
      if (iDebugable.IsDebugable)
        iDebug.Log(iDebugable, "Adding " + other);
    }
  }

  void OnTriggerExit(Collider other) {
    if (iDebugable.IsDebugable)
      iDebug.Log(iDebugable, "Exit " + other);

    if(allColliders.Contains(other)) {
      allColliders.Remove(other);
      if (iDebugable.IsDebugable)
        iDebug.Log(iDebugable, "Removing " + other);
    }
	
    // This also runs for a collider that was never tracked, so such an exit turns Enabled off if
    // the set is empty.
    if(allColliders.IsEmpty()) {
      stepper.Enabled = false;
    }
  }

  /// <summary>
  /// Runs the same exit logic for a collider passed in by other code.
  /// </summary>
  public void ExitTriggerExternal(Collider other) {
    OnTriggerExit(other);
  }
	
  /// <summary>
  /// Clears the tracked colliders but leaves stepper.Enabled unchanged.
  /// </summary>
  public void Reset() {
    allColliders.Clear();
  }
}
