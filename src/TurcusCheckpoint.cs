/*
 * Checkpoint subclass whose Awake, OnEnable and OnDisable have empty bodies.
 */
using UnityEngine;

public class TurcusCheckpoint : Checkpoint
{
  void Awake() {
  }

  void OnEnable() {
  }

  void OnDisable() {
  }
}
