using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The guard notices a position and walks to it. Once there, the guard either
/// searches, rotates towards the noise owner first, or loves the owner when it
/// is loveable. When done, the guard returns to patrolling.
/// </summary>
public class NoticeGuard : BaseBehaviour, INotice, IDebugable, IEnablable
{
    #region REFS

    // tf
    private Transform tf;

    // i Spot
    private ISpot iSpot;

    // i Agent Events
    private IAgentEvents iAgentEvents;

    // i Patrol
    private IPatrol iPatrol;

    // i Turn Around
    private ITurnAround iTurnAround;

    // i Stun
    private IStun iStun;

    // i Loving
    private ILoving iLoving;

    // Navmesh Agent Guard
    private NavMeshAgentGuard navMeshAgentGuard;

    // Head Left Right
    private HeadLeftRight headLeftRight;

    // shoulder left right
    private ShoulderLeftRight shoulderLeftRight;

    // head up down
    private HeadUpDown headUpDown;

    // rotate guard
    private RotateGuard rotateGuard;

    // i activatable
    private IActivatable iActivatable;

    // audio
    private AudioGuard audioGuard;

    // idebug
    private IDebug iDebug;

    // nav
    private NavMeshAgent navMeshAgent;

    // visual path
    private VisualPathGuard visualPathGuard;

    // animator
    private Animator animator;

    // look at waypoints guard
    private LookAtWaypointsGuard lookAtWaypointsGuard;

    #endregion

    #region PRIVATE VARIABLES

    // i noise owner
    private INoiseOwner iNoiseOwner;

    // walk position
    private Transform walkPosition;

    // current Position
    private Vector3 currentPosition;

    // owner
    private Transform currentOwner;

    #endregion

    #region INSPECTOR

    /// <summary>
    /// SearchGuard2 runs the search state and signals OnSearchComplete when finished.
    /// </summary>
    [Header("References")]

	// search guard
	public SearchGuard2 searchGuard;

	// element position
	public Transform elementPosition;

    /// <summary>
    /// currentBrakeDistance is switched between closeBrakeDistance and brakeDistance per noticed
    /// position.
    /// </summary>
    [Header("Settings")]

    // visualize path
    public bool visualizePath = false;

	// movement for accelerating and decelerating
	public MovementSettingsGuard movementSettings;

	// turn left and right at the guard's exact location when noticing something 
	// to make it more believable
	public float lookAtSpeed;

	// the angle to decide whether we should rotate the character or search
	public float lookAtAngle;

	// Show Question Mark
	private QuestionMark questionMark;

    /// <summary>
    /// onShurikenDelay and headAttentionMovement feed the head-movement distraction coroutine.
    /// </summary>
    [Header("OnShuriken Settings")]

    // --------------------------------------- SETTINGS
    // delay
    [Range(0f, 5f)]
    public float onShurikenDelay;

    // head movement
    public AnimationCurveSet headAttentionMovement;

    #endregion

    /// <summary>
    /// Enabled maps straight to the component's enabled flag, so setting it false triggers
    /// OnDisable.
    /// </summary>
    public bool Enabled { get { return enabled; } set { this.enabled = value;} }
	/// <summary>
	/// Rich-text colour tag used when the debug log prints this component.
	/// </summary>
	public string Identifier { get { return "<color=yellow>NoticeGuard</color>"; } }
	public bool IsDebugable { get { return isDebugable; } }
    public bool isDebugable;
    bool useJuice;

	/// <summary>
	/// Called when a level is awaken
	/// </summary>
	private void Awake()
    {

        // get tf
        tf = transform;

        // get ispot
        iSpot = GetComponent<ISpot>();

        // get i agent events
        iAgentEvents = GetComponent<IAgentEvents>();

        // get iPatrol
        iPatrol = GetComponent<IPatrol>();

        // get iTurnAround
        iTurnAround = GetComponent<ITurnAround>();

        // get iStun
        iStun = GetComponent<IStun>();

        // get navmesh agent guard
        navMeshAgentGuard = GetComponent<NavMeshAgentGuard>();

        // get head left right
        headLeftRight = GetComponent<HeadLeftRight>();

        // get shoulder left right 
        shoulderLeftRight = GetComponent<ShoulderLeftRight>();

        // get head up down 
        headUpDown = GetComponent<HeadUpDown>();

        // get rotate guard 
        rotateGuard = GetComponent<RotateGuard>();

        // get i activatable
        iActivatable = GetComponent<IActivatable>();

        // get audio
        audioGuard = GetComponentInChildren<AudioGuard>();

        // get i debug
        iDebug = GetComponent<IDebug>();

        // get nav
        navMeshAgent = GetComponent<NavMeshAgent>();

        // get visual path
        visualPathGuard = GetComponent<VisualPathGuard>();

        // get iLoving
        iLoving = GetComponent<ILoving>();

        // get animator
        animator = GetComponentInChildren<Animator>();

        // get look at waypoints guard
        lookAtWaypointsGuard = GetComponent<LookAtWaypointsGuard>();
    }

	/// <summary>
	/// Called when the script is enabled
	/// </summary>
	private void OnEnable()
	{

        // debugable
        if (isDebugable) iDebug.LogEnable(this);

        // clear events
        navMeshAgentGuard.ClearEvents();

        // disable patrol
        iPatrol.Enabled = false;

		// show question mark
		ShowQuestionMark();

        // enable
        if (useJuice) OnEnableHelperFunction();
        else OnEnableHelperFunction();
	}

	/// <summary>
	/// Called when the script is disabled
	/// </summary>
	private void OnDisable()
	{
        // debugable
        if (isDebugable) iDebug.LogDisable(this);

        // if is active
        if (gameObject.activeInHierarchy)
		{
			// unsubscribe from events
			iAgentEvents.OnReachedDestination -= OnReachedDestination;
			// OnReachedDestination is also the rotation callback, so both subscriptions must be
			// dropped or a later rotation could re-run the arrival logic on a disabled component.
			rotateGuard.OnComplete -= OnReachedDestination;
            searchGuard.OnSearchComplete -= OnSearchComplete;
			// Loving completion shares OnSearchComplete with searching; removing both avoids
			// re-enabling patrol from a stale handler.
			iLoving.OnComplete -= OnSearchComplete;

            // turn off notice laser animation
            animator.SetBool(AnimatorHash.NoticeLaser, false);

            // disable component LookAtWaypointsGuard
            lookAtWaypointsGuard.enabled = false;
		}

        // if visualizePath
        if (visualizePath) visualPathGuard.SafeDisable();

        // release owner
        ReleaseOwner();

        // owner
        currentOwner = null;

		// hide question mark
		HideQuestionMark();

		// stop all coroutines
		StopAllCoroutines();
	}

	/// <summary>
	/// Distraction when the shuriken sound is heard
	/// </summary>
    IEnumerator GetDistractedAndWait(float waitForSeconds, AnimationCurveSet headMovement)
    {
        // time count
        float timeCount = 0f;

        // do
        while (timeCount < headMovement.length)
        {
            // turn head up / down
            headUpDown.LookAt(headMovement.curve.Evaluate(timeCount), true);

            // increment time count
            timeCount += Time.deltaTime * headMovement.speed;

            // wait for one frame
            yield return null;
        }

        // continue noticing
        OnEnableHelperFunction();
    }

    /// <summary>
    /// Helper function to call basic functionality methods after a delay time or not
    /// </summary>
    void OnEnableHelperFunction()
    {
        // subscribe to event
        iAgentEvents.OnReachedDestination += OnReachedDestination;

        // notice laser animation
        animator.SetBool(AnimatorHash.NoticeLaser, true);

        // visualize path
        if (visualizePath)
        {
            // reset path
            visualPathGuard.ResetPath();
             
            // enable
            visualPathGuard.enabled = true;
        }

        // set destination with brake
        navMeshAgentGuard.SetDestination(currentPosition, movementSettings, true, true, true);

        // enable component LookAtWaypointsGuard
        lookAtWaypointsGuard.enabled = true;
    }

	/// <summary>
	/// Show Question Mark
	/// </summary>
	void ShowQuestionMark()
	{
		// claim if missing
		if (!questionMark)
		{
			// Claimed once and reused; later shows and hides act on the same pooled instance.
			questionMark = Singleton<EffectsPool>.Instance.Claim<QuestionMark>();
			questionMark.Initialize(elementPosition);
		}

		// show 
		questionMark.Show();
	}

	/// <summary>
	/// Hide Question Mark
	/// </summary>
	void HideQuestionMark()
	{
		// if any
		if (questionMark != null) questionMark.Hide();
	}

    /// <summary>
    /// Assigns look at targets to the npc. Those are the only actions that will 
    /// be performed: head left and right and shoulder left and right. All other 
    /// body actions have been disabled.
    /// </summary>
    void AssignLookAtTargets()
    {
		// head left right
		headLeftRight.LookAt(new Target(currentPosition), lookAtSpeed, false);

		// shoulder left right
		shoulderLeftRight.LookAt(new Target(currentPosition), lookAtSpeed, false);
    }

	/// <summary>
	/// Should I search ? 
	/// </summary>
	private bool ShouldISearch()
	{
		// Same test as ShouldILove: within brake distance on the XZ plane, or the path ends short
		// of the target.
		return Mathm.MagnitudeXZ(currentPosition - tf.position) <= movementSettings.brakeDistance || 
			navMeshAgent.pathStatus == NavMeshPathStatus.PathPartial;
	}

	/// <summary>
	/// Returns true when the target can be reached
	/// </summary>
	private bool IsTargetReachable()
	{
        // A partial or invalid path means the guard searches where it stands instead of walking
        // on.
        if (isDebugable) iDebug.Log(this, navMeshAgent.pathStatus.ToString());
        return navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete;
    }

	/// <summary>
	/// Should I love ? 
	/// </summary>
	private bool ShouldILove()
	{
        // Height is ignored, so a target straight above or below within brake distance counts as
        // close.
        return Mathm.MagnitudeXZ(currentPosition - tf.position) <= movementSettings.brakeDistance || 
            navMeshAgent.pathStatus == NavMeshPathStatus.PathPartial;
	}

	/// <summary>
	/// Am I close enough to search or love ? 
	/// </summary>
	private bool AmICloseEnoughToSearchOrLove()
	{
        // Uses brakeDistance, not currentBrakeDistance, so a perfect placement request does not
        // tighten this check.
        return Mathm.MagnitudeXZ(currentPosition - tf.position) <= movementSettings.brakeDistance;
    }

	/// <summary>
	/// Am I looking at the owner ? 
	/// </summary>
	private bool AmILookingAtOwner()
	{
		// Both vectors are flattened so only the horizontal turn is measured; a target directly
		// overhead would give a zero vector and an angle of zero.
		Vector3 forwardA = tf.forward;
		Vector3 forwardB = currentOwner.position - tf.position;
		forwardA.y = 0f;
		forwardB.y = 0f;
		float angleA = Vector3.Angle(forwardA, forwardB);

		// Within lookAtAngle the guard acts at once; otherwise it rotates first and re-enters
		// OnReachedDestination.
		return angleA <= lookAtAngle;
	}

	/// <summary>
	/// Rotate towards the object
	/// </summary>
	private void RotateTowardsOwner()
	{
        // rotate to look at 
        Vector3 forwardA = currentOwner.position - tf.position;
        // Without zeroing the height, the guard would tilt towards owners placed above or below
        // it.
        forwardA.y = 0;
        Quaternion targetRotation = Quaternion.LookRotation(forwardA, Vector3.up);

		// actual target rotation
		Position side = tf.TargetLocationLeftRight(currentOwner);

		// subscribe
		rotateGuard.OnComplete += OnReachedDestination;

		// depending on movements
		if (side == Position.Left)
		{             
            // The rotation direction is picked from the owner's side so the guard turns the short
            // way.
            rotateGuard.RotateLeft(
                movementSettings.angularSpeedStationary,
                targetRotation,
                true);
		}
		else
		{ 
            rotateGuard.RotateRight(
                movementSettings.angularSpeedStationary,
                targetRotation,
                true);
		}
	}

    /// <summary>
    /// Release the last owner
    /// </summary>
    void ReleaseOwner()
    {
        // Hands the walk position back to the previous noise owner before the reference is
        // cleared.
        if (iNoiseOwner != null) iNoiseOwner.DiscardNoisePosition(walkPosition, this);
        iNoiseOwner = null;
    }

    /// <summary>
    /// Called when the agent is near target
    /// </summary>
    private void OnReachedDestination()
    {
        // debug
        if (isDebugable) iDebug.Log(this, "Distance to target = " + Mathm.MagnitudeXZ(currentPosition - tf.position));

        // local variables
        bool love = false;
        // Like never starts its own action: it only triggers a rotate-first when not facing the
        // owner, and otherwise falls through to searching.
        bool like = false;

        // unsuscribe from event 
        rotateGuard.OnComplete -= OnReachedDestination;

        // should I love the object ?
        if (currentOwner != null)
        {
            // i loveable
            ILoveable iLoveable = currentOwner.GetComponent<ILoveable>();

            // if there is a loveable
            if (iLoveable != null)
            {
                // debug
                if (isDebugable) iDebug.Log(this, "I want to LOVE");

                // is loveable ? 
                love = iLoveable.IsLoveable;

                // assign reference of owner to ILoving
                iLoving.ObjectToLove = iLoveable;
            }

            // i likeable
            ILikeable iLikeable = currentOwner.GetComponent<ILikeable>();

            // if there is a likeable
            if (iLikeable != null)
            {
                // debug
                if (isDebugable) iDebug.Log(this, "I want to LIKE");

                // is likeable ? 
                like = iLikeable.IsLikeable;
            }
        }

        // is it reachable ?
        if (IsTargetReachable())
        {
            // is the target reached ?
            if (AmICloseEnoughToSearchOrLove())
            {
                // debug
                if (isDebugable) iDebug.Log(this, "I'm close enough to SEARCH OR LOVE");

                // if I should LOVE
                if (currentOwner != null && love && !AmILookingAtOwner())
                {
                    // debug
                    if (isDebugable) iDebug.Log(this, "I will LOVE but first ROTATE");

                    // rotate towards player
                    RotateTowardsOwner();
                }
                // if I should LIKE
                else if (currentOwner != null && like && !AmILookingAtOwner())
                {
                    // debug
                    if (isDebugable) iDebug.Log(this, "I will LIKE but first ROTATE");

                    // rotate towards player
                    RotateTowardsOwner();
                }
                else if (love)
                {
                    // subscribe to event
                    iLoving.OnComplete += OnSearchComplete;

                    // looking at the same target
                    iLoving.Enabled = true;

                    // hide question mark
                    HideQuestionMark();
                }
                else
                {
                    // subscribe to event
                    searchGuard.OnSearchComplete += OnSearchComplete;

                    // otherwise search
                    searchGuard.Enabled = true;
                }
            }
            else
            {
                // debug
                if (isDebugable) iDebug.Log(this, "I'm NOT close enough to SEARCH OR LOVE");
                
                // repath waypoint
                navMeshAgentGuard.SetDestination(currentPosition, movementSettings, true, true, true);
            }
        }
        else
        {
            // debug
            if (isDebugable) iDebug.Log(this, "Target is NOT reachable");

            // subscribe to event
            searchGuard.OnSearchComplete += OnSearchComplete;

            // otherwise search
            searchGuard.Enabled = true;
        }
    }

	/// <summary>
	/// On done searching, either when searching or loving, and while loving if the object is killed
	/// the guard can return to normal walk
	/// </summary>
	private void OnSearchComplete()
	{
		// disable 
		Enabled = false;

		// enable patrol
		iPatrol.Enabled = true;
	}

    /// <summary>
    /// This method is called to highlight a position, in this method the guard will walk to that
    /// position and just idle there
    /// </summary>
    public bool AddPosition(
        Transform owner,
        Vector3 position,
        bool perfectPlacement,
        INoiseOwner iNoiseOwner,
        Transform walkPosition,
        bool stopOnCall,
        bool useJuice)
    {
        // record input
        this.useJuice = useJuice;

        // perfect placement
        if (perfectPlacement) movementSettings.currentBrakeDistance = movementSettings.closeBrakeDistance;
        else movementSettings.currentBrakeDistance = movementSettings.brakeDistance;

        // if it cannot be noticed or it is in spotting state or stunned or loving
        if (!iActivatable.Enabled ||
			iSpot.Enabled || 
			iLoving.Enabled ||
			iStun.IsStunned)
        {
            // debug
            if (isDebugable)
            {
                // Logs each blocking state; the first value is printed negated, so true means not
                // activatable.
                iDebug.Log(this,
                    "iActivatable:" + !iActivatable.Enabled +
                    " iSpot:" + iSpot.Enabled +
                    " iStun:" + iStun.IsStunned +
                    " iLoving:" + iLoving.Enabled);
            }

            // deny
            return false;
        }

        // already noticing and noticing from the same owner
        if (currentOwner != null && owner == currentOwner)
        {
            // debug
            if (isDebugable) iDebug.Log(this, "Denied because similar owner: " + owner + " | " + currentOwner);

            // deny
            return false;
        }

        // juice
        if (useJuice)
        {
            // Juice adds bounce and electricity triggers on top of the question sound.
            animator.SetTrigger(AnimatorHash.Bounce);
            animator.SetTrigger(AnimatorHash.Electricity);
            audioGuard.PlayQuestionSound(true);
        }
        else
        {
            // Plain notice still plays the question sound, only without juice.
            audioGuard.PlayQuestionSound(false);
        }

        // navmesh hit
        NavMeshHit navMeshHit;

        // sample position
        if (NavMesh.SamplePosition(position, out navMeshHit, 10f, NavMesh.AllAreas))
        {
            // The heard point is snapped to the nearest navmesh point within 10 units; if none
            // exists the previous currentPosition is kept and walked to.
            currentPosition = navMeshHit.position;
            visualPathGuard.SetDestination(currentPosition);
        }
        else
        {
            // error
            Debug.LogError("Could not sample a navMesh position");
        }

        // debug
        if (isDebugable) iDebug.Log(this, "Noticing");

        // record input
        currentOwner = owner;

        // assign callback an object should exists
        searchGuard.OnSearchComplete -= OnSearchComplete;
        // Removed before any new subscription so the handler is never attached twice when noticing
        // repeatedly.
        iLoving.OnComplete -= OnSearchComplete;

        // disable searching and loving states to allow for
        // on reached destination to get called
        searchGuard.Enabled = false;
        // Leaving search or loving enabled would keep the guard from walking, so
        // OnReachedDestination would not be raised for the new position.
        iLoving.Enabled = false;

        // release the previous  owner
        ReleaseOwner();

        // record
        this.iNoiseOwner = iNoiseOwner;
        // Stored only after ReleaseOwner so the old owner receives its own walk position back.
        this.walkPosition = walkPosition;

        // if turn around
        if (iTurnAround.Enabled)
		{
			// show question mark
			ShowQuestionMark();

			// if it is not enabled
			if (!enabled) enabled = true;
			else navMeshAgentGuard.SetDestination(currentPosition, movementSettings, stopOnCall, true, true);
		}
		else if (rotateGuard.Enabled)
		{
			// stop rotation immediately and start searching
			rotateGuard.AbortRotation();

			// if it is not enabled
			if (!enabled) enabled = true;
			else navMeshAgentGuard.SetDestination(currentPosition, movementSettings, stopOnCall, true, true);
		}
		else
		{
            // if this script is enabled
            if (Enabled)
			{
				// show question mark
				ShowQuestionMark();

				// same as above
				navMeshAgentGuard.SetDestination(currentPosition, movementSettings, stopOnCall, true, true);

                // enable component LookAtWaypointsGuard
                lookAtWaypointsGuard.enabled = true;
            }
			else
			{
				// activate
				enabled = true;
			}
		}

        // finished
        return true;
    }
}
