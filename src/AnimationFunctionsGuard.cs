/*
 * Sits on a child of the guard and relays parameterless private calls, the kind Unity animation
 * events invoke by name, to components found on the parent object. Those components are the nav
 * mesh agent, the weapon and its core, and the guard's audio component. All references are
 * resolved once in Awake.
 */
using UnityEngine;

public class AnimationFunctionsGuard : BaseBehaviour
{
    private Transform tfParent;
    private UnityEngine.AI.NavMeshAgent navMeshAgent;
    private IWeapon iWeapon;
    private IWeaponCore iWeaponCore;
    private AudioGuard audioGuard;
    private void Awake()
    {
        // Requires a parent transform; every lookup goes through it.
        tfParent            = transform.parent;
        // Searches the parent and all its children, so the audio component may sit on any object
        // under the guard.
        audioGuard          = tfParent.GetComponentInChildren<AudioGuard>();

        navMeshAgent        = tfParent.GetComponent<UnityEngine.AI.NavMeshAgent>();
        iWeapon             = tfParent.GetComponent<IWeapon>();
        iWeaponCore         = tfParent.GetComponent<IWeaponCore>();
    }

    private void StopNavMeshAgent()
    {
        this.navMeshAgent.Stop();
    }

    private void Fire()
    {
        this.iWeapon.Fire();
    }

    private void EnableLaserCore()
    {
        this.iWeaponCore.EnableCore();
    }

    private void DisableLaserCore()
    {
        this.iWeaponCore.DisableCore();
    }

    private void EnableLaserParticleImpact()
    {

    }

    private void DisableLaserParticleImpact()
    {

    }

   
    void NextRotateTargetState()
    {
       
    }
   
    private void PlayWalkSound()
    {
        audioGuard.PlayWalkSound();
    }
}
