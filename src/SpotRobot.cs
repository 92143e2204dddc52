/*
 * Runs a robot's aim, charge and fire sequence while the component is enabled. The Detect
 * overloads store a target and enable the component. OnEnable then stops patrol and navigation,
 * aims the head and laser, shows a pooled exclamation mark and starts a coroutine that shifts the
 * laser colour toward finalLaserColor. Once the charge passes timeUntilShoot, the weapon fires
 * shots times and the component disables itself. OnDisable clears the target, restores the laser,
 * and then resumes patrol or stops the shoot animation, depending on activation and stun state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using UnityEngine.AI;

public class SpotRobot : MonoBehaviour, IDetectingTransform, IDetectionMoveAgentTransform {
    private PatrolRobot patrolRobot;
    private NavMeshAgentRobot navMeshAgentRobot;
    private LaserVisualRobot laserVisualRobot;
    private IWeapon iWeapon;
    private ICanWeaponSeeTarget iCanWeaponSeeTarget;
    private Transform currentTarget;
    private IMoveAgent currentMoveAgent;
    private AudioRobot audioRobot;
    private ExclamationMark exclamaitionMark;
    private IActivatable iActivatable;
    private CocoonRobot cocoonRobot;
    private NoticeRobot noticeRobot;
    private bool triggeredByProximity;
    private Color baseLaserColor;

    [Header("References")]
    public Animator headAnimator;
    public Transform elementPosition;
    public LookAtConstraint lookAtConstraint;
    public ConstrainLocalEulerBase constrainLocalEuler;
    public Color finalLaserColor;

    [Header("Behavioural settings:")]
    public float timeUntilShoot;
    public float standingModifier;
    public float movingModifier;
    public float touchModifier;
    public int shots;
    [Tooltip("Min max pitch of the audio played during charging")]
    public MinMax pitch;

    private void Awake() {
        patrolRobot = GetComponent<PatrolRobot>();
        navMeshAgentRobot = GetComponent<NavMeshAgentRobot>();
        laserVisualRobot = GetComponent<LaserVisualRobot>();
        iWeapon = GetComponent<IWeapon>();
        iCanWeaponSeeTarget = GetComponent<ICanWeaponSeeTarget>();
        audioRobot = GetComponentInChildren<AudioRobot>();
        iActivatable = GetComponent<IActivatable>();
        cocoonRobot = GetComponent<CocoonRobot>();
        noticeRobot = GetComponent<NoticeRobot>();
    }

    private void OnEnable() {
        headAnimator.SetBool(AnimatorHash.Shoot, true);
        patrolRobot.enabled = false;
        // This is read before noticeRobot is disabled below, so the charge starts from the notice
        // colour when that mode was active.
        if (noticeRobot.enabled) {
            baseLaserColor = noticeRobot.color;
        } else {
            baseLaserColor = laserVisualRobot.BaseColor;
        }
        noticeRobot.enabled = false;
        constrainLocalEuler.enabled = true;
        // currentTarget must already be set; both Detect overloads assign it before enabling the
        // component, which runs OnEnable.
        lookAtConstraint.target = currentTarget;
        lookAtConstraint.enabled = true;
        laserVisualRobot.LookAt(currentTarget);
        navMeshAgentRobot.Stop();
        StartCoroutine(ColorRoutine(baseLaserColor, finalLaserColor));
        audioRobot.PlayCharge();
        EnableExclamationMark();
    }

    private void Update() {
        // The laser follows the target only while the weapon can see the target's position.
        if (iCanWeaponSeeTarget.CanWeaponSeeTarget(currentTarget.position)) {
            laserVisualRobot.LookAt(currentTarget);
        } else {
            laserVisualRobot.StopLooking();
        }
        // The charge sound's pitch follows the time scale, so slow time slows it too.
        audioRobot.charge.pitch = Time.timeScale;
    }

    private void OnDisable() {
        StopAllCoroutines();
        DisableExclamationMark();
        currentTarget = null;
        if (laserVisualRobot != null) {
            laserVisualRobot.SetRGB(laserVisualRobot.BaseColor);
        }
        triggeredByProximity = false;
        if (lookAtConstraint != null) {
            lookAtConstraint.target = null;
        }
        if (laserVisualRobot != null) {
            laserVisualRobot.StopLooking();
        }
        if (constrainLocalEuler != null) {
            constrainLocalEuler.enabled = false;
        }
        // An active robot resumes scanning and, unless stunned, patrol. A stunned or inactive
        // robot has its Shoot bool cleared only if the head animator reports healthy, and a
        // stunned one also stops the charge sound.
        if (iActivatable.Enabled) {
            if (laserVisualRobot != null) {
                laserVisualRobot.StartScan();
            }
            if (!cocoonRobot.IsStunned) {
                patrolRobot.SafeEnable();
            } else {
                if (headAnimator.IsHealthy()) {
                    headAnimator.SetBool(AnimatorHash.Shoot, false);
                }
                audioRobot.StopCharge();
            }
        } else {
            if (headAnimator.IsHealthy()) {
                headAnimator.SetBool(AnimatorHash.Shoot, false);
            }
        }
    }

    private IEnumerator ColorRoutine(Color baseLaserColor, Color finalLaserColor) {
        float time = 0;
        Color newColor = new Color();
        while (true) {
            // The charge rate depends on how the target was found. Proximity uses touchModifier;
            // otherwise the target's movement selects movingModifier or standingModifier. For
            // example, with timeUntilShoot 2 and standingModifier 0.5, a target standing still
            // takes 4 seconds.
            if (triggeredByProximity) {
                time += Time.deltaTime * touchModifier;
            } else {
                if (currentMoveAgent.IsMoving()) {
                    time += Time.deltaTime * movingModifier;
                } else {
                    time += Time.deltaTime * standingModifier;
                }

            }
            // time / timeUntilShoot is the charge fraction. It drives the colour lerp, which
            // clamps it, and the laser's remaining-time value, which is 1 minus the fraction
            // clamped to 0..1.
            newColor = Color.Lerp(baseLaserColor, finalLaserColor, (time / timeUntilShoot));
            laserVisualRobot.SetRGB(newColor);
            laserVisualRobot.SetTime(Mathf.Clamp01(1f - (time / timeUntilShoot)));
            if (time > timeUntilShoot) {
                break;
            }
            yield return null;
        }

        // Each shot waits until the weapon is no longer charging or firing, plus one more frame,
        // before the next Fire call.
        for (int i = 0; i < shots; i++) {
            iWeapon.Fire();
            while (iWeapon.IsChargingOrFiring) {
                yield return null;
            }
            yield return null;
        }
        // Disabling the component runs OnDisable, which restores patrol or the idle state.
        this.enabled = false;
    }

    private void EnableExclamationMark() {
        // A mark is claimed from the pool only when none is held; OnDisable releases it and clears
        // the field.
        if (exclamaitionMark == null) {
            exclamaitionMark = EffectsPool.Instance.Claim<ExclamationMark>();
        }
        exclamaitionMark.Initialize(elementPosition);
        exclamaitionMark.Show();
    }

    private void DisableExclamationMark() {
        if (exclamaitionMark != null) {
            exclamaitionMark.Hide();
            EffectsPool.Instance.Release(exclamaitionMark);
            exclamaitionMark = null;
        }
    }

    /// <summary>
    /// Proximity detection replaces any current target and switches the charge rate to
    /// touchModifier.
    /// </summary>
    public void Detect(Transform transform) {
        currentTarget = transform;
        triggeredByProximity = true;
        lookAtConstraint.target = transform;
        enabled = true;
    }

    public void Detect(Transform transform, IMoveAgent iMoveAgent) {
        // Sight detection keeps the first target until OnDisable clears it; later calls only
        // re-enable the component.
        if (!currentTarget) {
            currentTarget = transform;
            currentMoveAgent = iMoveAgent;
        }
        this.enabled = true;
    }
}
