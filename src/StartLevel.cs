/*
 * Start-of-level singleton that plays the spawn animation and provides three ninja handle
 * transforms. While it is enabled, its animator runs, its collider is off and MinionManager
 * follows it. Update turns the component off once the SpawnCheckpoint animation completes.
 * OnDisable then stops the following, stops the animator and turns the collider back on.
 */
using UnityEngine;

[SelectionBase]
public class StartLevel : Singleton<StartLevel>, INinjaPositions, ITransform {
  #region ITransform implementation

  public Transform Tf {
    get {
      return this.tf;
    }
  }

  #endregion
	
  private Transform tf;
  private Animator animator;
  private Collider baseCollider;

  public Transform handleNinja0;
  public Transform handleNinja1;
  public Transform handleNinja2;

  void Awake() {
    CacheSingleton(this);

    tf = transform;
    animator = GetComponent<Animator>();
    baseCollider = GetComponentInChildren<Collider>();
  }

  void OnEnable() {
    animator.enabled = true;
    baseCollider.enabled = false;
    MinionManager.Instance.FollowSpawnObject();
    animator.SetBool(AnimatorHash.Enabled, true);
  }
	
  void Update() {
    if (animator.IsAnimationComplete(AnimatorHash.SpawnCheckpoint))
      enabled = false;
  }

  void OnDisable() {
    // Skipped when no MinionManager exists.
    if(MinionManager.Exists)
      MinionManager.Instance.StopFollowSpawnObject();
    // The animator and collider change only if the component is disabled while the object is still
    // active in the hierarchy.
    if (gameObject.activeInHierarchy) {
      animator.SetBool(AnimatorHash.Enabled, false);
      animator.enabled = false;
      baseCollider.enabled = true;
    }
  }

  /// <summary>
  /// Ids 0, 1 and 2 map to the three handles, and any other id returns null.
  /// </summary>
  public Transform GetNinjaPosition(int id) {
    if (id == 0)
      return handleNinja0;
		
    if (id == 1)
      return handleNinja1;
		
    if (id == 2)
      return handleNinja2;
    return null;
  }

  /// <summary>
  /// Shows the ninja and starts its jump animation, and DisableJumpAnimation later ends the jump.
  /// </summary>
  public void ShowNinja(int id) {
    MinionManager.Instance.ShowNinja(id);
    MinionManager.Instance.SetJumpAnimation(id, true);
  }
	
  public void DisableJumpAnimation(int id) {
    MinionManager.Instance.SetJumpAnimation(id, false);
  }
}
