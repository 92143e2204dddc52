/*
 * Standalone guards take enemyID from a static counter that starts at 100, rises on each Awake and
 * falls on destroy.
 */
using UnityEngine;

[SelectionBase]
public class WaypointGuard : WaypointEnemy {
  static int id = 100;

  public bool isStandaloneGuard;
  public bool moveHeadDuringStationary;

  void Awake() {
    if(isStandaloneGuard) {
      enemyID = id;
      id++;
    }
  }

  void OnDestroy() {
    if(isStandaloneGuard)
      id--;
  }
}
