/*
 * Runs a ninja's death and puts it back at its spawn pose. Kill and KillWithFall (with a murderer)
 * go through KillRoutine, which hides markers and plays visuals and audio. It then shuts off
 * following, movement, detection and skill over several frames, tells MinionManager to kill the
 * others, and asks GameplayManager to restart, adding the Fall coroutine for fall deaths. The
 * component's own enabled flag marks "dying": DelayedKill and a murderer-less KillWithFall return
 * early when it is already set, and Resurrect clears it. The pose captured in Awake is what
 * MoveToSpawnPoint restores.
 */
using Pathfinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeathMinion : BaseBehaviour, IKillable, IDebugable
{
    private Transform tf;
    private IDetectingIdentificable iDetecting;
    private IIdentificable murdererIdentificable;
    private IIdentificable iIdentificable;
    private IVisual iVisual;
    private IMover iMover;
    private ISkill iSkill;
    private IFollower iFollower;
    private IDetectable iDetectable;
    private GravityMinion gravityMinion;
    private CharacterController cc;
    private IIndividualSpawnable iIndividualSpawnable;

    public MarkerNinja markerNinja;

    /// <summary>
    /// Smoothing time handed to SmoothDampAngle in AssignRotationDeath; a smaller value turns the
    /// body toward targetRotation faster.
    /// </summary>
    public float timeToDeathRotation;
    private Quaternion targetRotation;
    private Vector3 targetDirection;
    /// <summary>
    /// Velocity state that SmoothDampAngle reads and writes between calls, so it must persist
    /// across frames for the damping to be smooth.
    /// </summary>
    private float xVelocity;
    private float zVelocity;
    private Vector3 spawnPoint;
    private Quaternion spawnRotation;
    private Transform murderer;
    private IDebug iDebug;
    /// <summary>
    /// Set by Kill (false) or KillWithFall (true) before KillRoutine starts; it picks the audio
    /// clip, the MinionManager kill call and whether Fall runs afterwards.
    /// </summary>
    private bool killWithFall;

    /// <summary>
    /// Measured in unscaled seconds, so the fall keeps going even when Time.timeScale is 0.
    /// </summary>
    public float fallTime;

    public bool isDebugable;
    /// <summary>
    /// Only Kill checks this: an immortal minion logs instead of dying. KillWithFall ignores it.
    /// </summary>
    public bool immortal;

    public bool Enabled
    {
        get { return enabled; }
    }

    public Transform Murderer
    {
        get { return murderer; }
    }

    public bool IsDebugable
    {
        get { return isDebugable; }
    }

    public string Identifier
    {
        get { return "DeathMinion"; }
    }

    void Awake()
    {
        tf = transform;

        iDebug = GetComponent<IDebug>();

        iDetecting = GetComponent<IDetectingIdentificable>();
        iIdentificable = GetComponent<IIdentificable>();
        iVisual = GetComponent<IVisual>();
        iMover = GetComponent<IMover>();
        iFollower = GetComponent<IFollower>();
        iDetectable = GetComponentInChildren<IDetectable>();
        iSkill = GetComponent<ISkill>();
        gravityMinion = GetComponent<GravityMinion>();
        cc = GetComponent<CharacterController>();
        iIndividualSpawnable = GetComponent<IIndividualSpawnable>();

        // Captured once in Awake, so later moves never change where MoveToSpawnPoint sends the
        // object.
        spawnPoint = tf.position;
        spawnRotation = tf.rotation;
    }

    void OnEnable()
    {
        iDebug.LogEnable(this);
    }

    void OnDisable()
    {
        iDebug.LogDisable(this);
    }

    private IEnumerator KillRoutine(KillType killType)
    {
        markerNinja.ForceHideAll();
        // Enabling marks the minion as dying, which the early-return guards in DelayedKill and
        // KillWithFall rely on, and triggers the OnEnable debug log.
        enabled = true;

        if (!killWithFall)
        {
            iVisual.VisualKill();
            Singleton<UIAudioManager>.Instance.PlayDeathNinja(iIdentificable.ID);
        }
        else
        {
            Singleton<UIAudioManager>.Instance.PlayFallNinja(iIdentificable.ID);
        }

        // Each yield spreads the shutdown over its own frame: follower first, then mover, then the
        // MinionManager calls, then detecting, then detectability and skill.
        yield return null;
        iFollower.Disable();
        yield return null;
        iMover.Disable();
        yield return null;

        if (killWithFall)
            Singleton<MinionManager>.Instance.KillOthersHardFall(iIdentificable.ID);
        else
            Singleton<MinionManager>.Instance.KillOthersSoft(iIdentificable.ID, 0f);

        Singleton<MinionManager>.Instance.MurderedMinionPosition = tf.position;
        yield return null;
        iDetecting.Enabled = false;
        yield return null;
        iDetectable.IsDetectable = false;

        iSkill.Disable();

        // The two Restart calls differ only in the first argument, which is true when
        // MinionManager says this minion is not the current one.
        if (Singleton<MinionManager>.Instance.AmICurrent(iIdentificable.ID))
        {
            Singleton<GameplayManager>.Instance.Restart(false, false, killType, murdererIdentificable);
        }
        else
        {
            Singleton<GameplayManager>.Instance.Restart(true, false, killType, murdererIdentificable);
        }
        
        if (killWithFall)
        {
            // Waiting on the nested coroutine keeps KillRoutine alive until Fall has played the
            // visual kill.
            yield return StartCoroutine(Fall());
        }
    }

    private IEnumerator WaitAndKill(float waitTime)
    {
        yield return Yielders.GetRealTime(waitTime);
        iVisual.VisualKill();
    }

    private IEnumerator Fall()
    {
        float fallTimeCnt = 0;
        // The <= test makes the loop run at least once, even with fallTime 0. Each pass moves by
        // one GetGravity() step without scaling by delta time; for example, fallTime 1 at 60 fps
        // gives about 61 moves.
        while (fallTimeCnt <= fallTime)
        {
            cc.Move(gravityMinion.GetGravity());
            fallTimeCnt += Time.unscaledDeltaTime;
            yield return null;
        }

        iVisual.VisualKill();
    }

    private void AssignRotationDeath()
    {
        // Only yaw is damped; pitch and roll are copied from the current rotation. Each call
        // advances one step, so the method is meant to be called every frame.
        float currentYaw = tf.rotation.eulerAngles.y;
        float targetYaw = targetRotation.eulerAngles.y;
        float yawAngle = Mathf.SmoothDampAngle(currentYaw, targetYaw, ref xVelocity, timeToDeathRotation);
        Vector3 bodyRotation = new Vector3(tf.rotation.eulerAngles.x, yawAngle, tf.rotation.eulerAngles.z);
        tf.rotation = Quaternion.Euler(bodyRotation);
    }

    /// <summary>
    /// Chooses which side of the body (front, back, left or right) already faces the target most
    /// closely on the XZ plane, then sets targetRotation so that side turns to face it. For
    /// example, with the target straight to the right, rightAngle is 0, so LookRotation(dir) times
    /// a -90° yaw points forward 90° left of dir and leaves the right side facing the target.
    /// </summary>
    private void InitializeRotationDeath(Transform target)
    {
        Dictionary<Direction, float> dict = new Dictionary<Direction, float>();
        Vector3 myPos = tf.position;
        Vector3 targetPos = target.position;
        // Flattening both points stops a height difference from skewing the four angles.
        myPos.y = 0;
        targetPos.y = 0;

        targetDirection = (targetPos - myPos).normalized;

        float forwardAngle = Vector3.Angle(tf.forward, targetDirection);
        float backwardAngle = Vector3.Angle(-tf.forward, targetDirection);
        float leftAngle = Vector3.Angle(-tf.right, targetDirection);
        float rightAngle = Vector3.Angle(tf.right, targetDirection);

        dict.Add(Direction.Forward, forwardAngle);
        dict.Add(Direction.Backward, backwardAngle);
        dict.Add(Direction.Left, leftAngle);
        dict.Add(Direction.Right, rightAngle);

        Direction smallerDir = Direction.None;
        float smallerAngle = float.PositiveInfinity;
        foreach (KeyValuePair<Direction, float> dir in dict)
        {
            // The strict < keeps the first entry seen when two angles tie.
            if (dir.Value < smallerAngle)
            {
                smallerAngle = dir.Value;
                smallerDir = dir.Key;
            }
        }

        switch (smallerDir)
        {
            case Direction.Forward:
                targetRotation = Quaternion.LookRotation(targetDirection);
                break;
            case Direction.Backward:
                targetRotation = Quaternion.LookRotation(-targetDirection);
                break;
            case Direction.Left:
                targetRotation = Quaternion.LookRotation(targetDirection) * Quaternion.AngleAxis(90, Vector3.up);
                break;
            case Direction.Right:
                targetRotation = Quaternion.LookRotation(targetDirection) * Quaternion.AngleAxis(-90, Vector3.up);
                break;
            case Direction.None:
                Debug.LogWarning("No direction found when dying and rotating");
                break;
        }

        enabled = true;
    }

    /// <summary>
    /// The murderer is stored before the immortal check, so Murderer reports it even when nobody
    /// dies.
    /// </summary>
    public void Kill(Transform murderer, KillType killType, IIdentificable murdererIdentificable)
    {
        this.murdererIdentificable = murdererIdentificable;
        this.murderer = murderer;
        Singleton<MinionManager>.Instance.HidePickupMarkers();

        killWithFall = false;
        if (immortal)
        {
            Debug.Log("You should have died");
        }
        else
        {
            if (isDebugable)
            {           
                iDebug.Log(this, "Killed by " + murderer);
            }

            StartCoroutine(KillRoutine(killType));
        }
    }

    public void KillWithFall(Transform murderer)
    {
        Singleton<MinionManager>.Instance.HidePickupMarkers();
        killWithFall = true;
      

        if (isDebugable)
        {
            iDebug.Log(this, "Killed by " + murderer);
        }

        // With a murderer, the full KillRoutine runs as KillType.Fall. Without one, only
        // following, movement and detection stop before falling: there is no audio, no
        // MinionManager call and no restart, and it is skipped if a death is already under way.
        if (murderer != null)
        {
            StartCoroutine(KillRoutine(KillType.Fall));
        }
        else
        {
            if (enabled)
                return;

            enabled = true;
            iFollower.Disable();
            iMover.Disable();
            iDetecting.Enabled = false;

            StartCoroutine(Fall());
        }
    }

    /// <summary>
    /// Stops following, movement and detection at once, then plays the visual kill after seconds of
    /// real time; ignored if the minion is already dying.
    /// </summary>
    public void DelayedKill(float seconds)
    {
        if (enabled)
            return;

        enabled = true;
        iFollower.Disable();
        iMover.Disable();
        iDetecting.Enabled = false;

        StartCoroutine(WaitAndKill(seconds));
    }

    /// <summary>
    /// Reverses only enabled, detectability, visuals and murderer; follower, mover, detecting and
    /// skill stay as KillRoutine left them unless something else turns them back on.
    /// </summary>
    public void Resurrect()
    {
        enabled = false;
        iDetectable.IsDetectable = true;
        iVisual.VisualResurrect();
        murderer = null;
    }

    public void MoveToSpawnPoint()
    {
        // While individual spawning is active, FallSpawnNinja places the ninja at the checkpoint,
        // so the stored spawn pose is left alone.
        if (!iIndividualSpawnable.Enabled)
        {
            tf.position = spawnPoint;
            tf.rotation = spawnRotation;
        }
    }

    public void SetImmortal(bool isImmortal)
    {
        immortal = isImmortal;
    }
}
