/*
 * Runs a guard's laser attack, where the component being enabled spans the whole cycle. Charge
 * enables it after a fixed-update step. OnEnable then starts the ShootLaser animation, places a
 * pooled crosshair and plays the charge sound. Until Fire is called, Update moves the crosshair to
 * where startTransform points. Fire counts the shot, freezes every IFreezeable on the object, and
 * claims an explosion, a stain and a laser core at the crosshair position. After duration, the
 * core is released; after coolDown more, the component disables itself, and OnDisable unfreezes,
 * resets the crosshair and stops coroutines.
 */
using UnityEngine;
using System.Collections;

public class LaserGuard : MonoBehaviour, IWeapon, IWeaponCore, IShotCount, IResetable
{
    Transform tf;
    public Transform startTransform;
    public Transform head;
    Vector3 crosshairPosition;
    Animator animator;

    public LayerMask raycastMask;

    public float duration;
    public float coolDown;

    public float crosshairOffsetY;

    public bool showCrosshair;
    public bool coreKill;

    AudioGuard audioGuard;
    IIdentificable iIdentificable;

    LaserCoreGuardEffect laserCoreGuardEffect;
    LaserExplosion laserExplosion;
    CrosshairGuard crosshairGuard;

    IFreezeable[] iFreezeables;

    bool isFiring;
    bool isCharging;
    int shotCount;

    public bool IsChargingOrFiring
    {
        get
        {
            // Enabled covers the whole cycle from charge through the end of the cooldown.
            return enabled;
        }
    }

    public bool IsCharging
    {
        get
        {
            return isCharging;
        }
    }

    public bool IsFiring
    {
        get
        {
            return isFiring;
        }
    }

    public int Count
    {
        get
        {
            return shotCount;
        }
    }

    void Awake()
    {
        tf = transform;
        animator = GetComponentInChildren<Animator>();
        iFreezeables = GetComponents<IFreezeable>();
        audioGuard = GetComponentInChildren<AudioGuard>();
        iIdentificable = GetComponent<IIdentificable>();
    }

    void OnEnable()
    {
        animator.SetBool(AnimatorHash.ShootLaser, true);
        InitializeCrosshair();
        audioGuard.PlayChargeSound();
        isFiring = false;
    }

    void Update()
    {
        // The charge sound's pitch follows the time scale, so slow motion also lowers the sound.
        audioGuard.charge.pitch = Time.timeScale;

        // Once fired, the crosshair stays put so the explosion, stain and core all use the same
        // crosshairPosition.
        if(isFiring)
        return;

        UpdateCrosshair();
    }

    void OnDisable()
    {
        UnFreezeAll();

        // The crosshair stays claimed and is rewound to time 0, so InitializeCrosshair reuses it
        // on the next enable instead of claiming another.
        crosshairGuard.SafeDisable();
        isFiring = false;
        isCharging = false;

        if(crosshairGuard != null)
            crosshairGuard.SetAnimatorNormalizedTime(0);

        laserCoreGuardEffect.SafeDisable();
        laserCoreGuardEffect = null;

        // Cancels pending EnableAtNextFrame, DisableCore or Disable waits, so disabling mid-cycle
        // is not undone or repeated later.
        StopAllCoroutines();

        if(animator.IsHealthy())
            animator.SetBool(AnimatorHash.ShootLaser, false);
    }

    void InitializeCrosshair()
    {
        if(crosshairGuard == null)
        {
            crosshairGuard = Singleton<EffectsPool>.Instance.Claim<CrosshairGuard>();
        }

        GetEndPosition(startTransform.position, startTransform.forward, out crosshairPosition);
        // The height is overwritten after GetEndPosition. For example, a hit at y 0.5 with an
        // offset of 0.05 becomes 0.55 and is then set to 0.05.
        crosshairPosition.y = crosshairOffsetY;

        crosshairGuard.SetPosition(crosshairPosition);
        crosshairGuard.enabled = showCrosshair;

        crosshairGuard.SetAnimatorNormalizedTime(0);
    }

    void UpdateCrosshair()
    {
        // Only while animator layer 1 is in the ShootLaser state. The state's normalizedTime also
        // drives the crosshair's own animation, so it follows the charge progress.
        var stateInfo = animator.GetCurrentAnimatorStateInfo(1);
        if(stateInfo.shortNameHash == AnimatorHash.ShootLaser)
        {
            Vector3 aimPosition;
            // Whether or not the ray hits, the crosshair takes aimPosition.
            if(GetEndPosition(startTransform.position, startTransform.forward, out aimPosition))
            {
                crosshairPosition = aimPosition;
            }
            else
            {
                crosshairPosition = aimPosition;
            }
            crosshairGuard.SetPosition(crosshairPosition);
            crosshairGuard.SetAnimatorNormalizedTime(stateInfo.normalizedTime);
        }
    }

    bool GetEndPosition(Vector3 startPosition, Vector3 startDirection, out Vector3 endPosition)
    {
        Ray ray = new Ray(startPosition, startDirection);
        RaycastHit hit;
        // Casts up to 15 units. A hit returns the point raised by crosshairOffsetY. A miss returns
        // a point 5 units ahead at height 0.10, for example start (0,1,0) facing +Z gives
        // (0,0.10,5).
        if(Physics.Raycast(ray, out hit, 15f, raycastMask))
        {
            endPosition = hit.point;
            endPosition.y += crosshairOffsetY;
            return true;
        }

        endPosition = startPosition + startDirection * 5f;
        endPosition.y = 0.10f;

        return false;
    }

    IEnumerator DisableCore(float seconds)
    {
        // Waits in real time, so time-scale changes do not stretch the laser.
        yield return Yielders.GetRealTime(seconds);
        animator.SetBool(AnimatorHash.ShootLaser, false);
        if(laserCoreGuardEffect)
            laserCoreGuardEffect.Enabled = false;
        // The core went back to the pool and may be another guard's by the end of the cooldown.
        laserCoreGuardEffect = null;
        // The cooldown starts only after the core is released, so the component stays enabled for
        // the charge, duration and coolDown in sequence.
        StartCoroutine(Disable(coolDown));
    }

    IEnumerator EnableAtNextFrame()
    {
        // Enabling after this wait makes OnEnable, and with it the charge animation and sound,
        // start one fixed-update step after Charge.
        yield return Yielders.FixedUpdate;
        enabled = true;
    }

    IEnumerator Disable(float seconds)
    {
        yield return Yielders.GetRealTime(seconds);
        enabled = false;
    }


    void FreezeAll()
    {
        for(int i = 0; i < iFreezeables.Length; i++)
        {
            iFreezeables[i].Frozen = true;
        }
    }

    void UnFreezeAll()
    {
        for(int i = 0; i < iFreezeables.Length; i++)
        {
            iFreezeables[i].Frozen = false;
        }
    }

    #region ILASERUSER
    public void Charge()
    {
        isCharging = true;
        StartCoroutine(EnableAtNextFrame());
    }

    public void Fire()
    {
        // Fire is ignored until the component is enabled, for example while Charge is still
        // waiting.
        if(!enabled)
            return;

        // Counts every accepted shot; the count is read through Count and cleared only by Reset.
        shotCount++;

        isFiring = true;
        isCharging = false;
        crosshairGuard.enabled = showCrosshair;

        // The IFreezeables stay frozen through both the duration and the cooldown, because only
        // OnDisable unfreezes them.
        FreezeAll();

        laserExplosion = Singleton<EffectsPool>.Instance.Claim<LaserExplosion>();
        laserExplosion.Initialize(new Target(crosshairPosition), tf, iIdentificable);
        laserExplosion.Enabled = true;

        var stain = Singleton<EffectsPool>.Instance.Claim<Stain>();
        stain.SetPosition(crosshairPosition);
        stain.enabled = true;

        EnableCore();

        StartCoroutine(DisableCore(duration));
    }

    public void EnableCore()
    {
        laserCoreGuardEffect = Singleton<EffectsPool>.Instance.Claim<LaserCoreGuardEffect>();
        laserCoreGuardEffect.Initialize(new Target(startTransform), new Target(crosshairPosition));
        // Whether the core beam can kill comes from coreKill.
        laserCoreGuardEffect.CanKill = coreKill;
        laserCoreGuardEffect.Enabled = true;
    }

    public void DisableCore()
    {
        // This overload turns off the whole component, which runs the OnDisable cleanup. It is
        // separate from the timed DisableCore(float) coroutine.
        enabled = false;
    }
    #endregion

    #region ILASERDECISIONS
    public void Reset()
    {
        // Clears only the shot counter and leaves any running cycle alone.
        shotCount = 0;
    }
    #endregion
}
