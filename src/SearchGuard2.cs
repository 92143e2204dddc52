/*
 * Runs a guard's search: it turns off waypoint looking, enables LineUp and waits until LineUp
 * disables itself. It then drives head and shoulder yaw from two curves as a counter rises from 0
 * to 1, and disables itself. OnDisable resets the state and raises OnSearchComplete on every
 * disable, including one made early from outside.
 */
using UnityEngine;

public class SearchGuard2 : BaseBehaviour, ISearch, IEnablable
{
    private HeadLeftRight headLeftRight;
    private ShoulderLeftRight shoulderLeftRight;
    private LookAtWaypointsGuard lookAtWaypointsGuard;
    private LineUp lineUp;
    private float counter;
    private int state;

    public Transform rootTransform;
    public AnimationCurve headCurve;
    public AnimationCurve shoulderCurve;
    public float speed;

    public event SearchAction OnSearchComplete;

    public bool Enabled
    {
        get { return base.enabled; }
        set { base.enabled = value; }
    }

    private void Awake()
    {
        // rootTransform must be assigned in the inspector, since all four lookups go through it.
        headLeftRight = rootTransform.GetComponent<HeadLeftRight>();
        shoulderLeftRight = rootTransform.GetComponent<ShoulderLeftRight>();
        lookAtWaypointsGuard = rootTransform.GetComponent<LookAtWaypointsGuard>();
        lineUp = rootTransform.GetComponent<LineUp>();
    }

    private void OnEnable()
    {
        state = 0;
        counter = 0;
        // Nothing in this component turns waypoint looking back on.
        lookAtWaypointsGuard.enabled = false;
    }

    private void Update()
    {
        switch (state)
        {
            // Start rotation to face target
            case 0:
                lineUp.enabled = true;
                state++;
                break;

            // Wait for line up to finish
            case 1:
                WaitForLineUp();
                break;

            // Evaluate search curves
            case 2:
                EvaluateSearchCurve();
                break;
        }
    }

    private void OnDisable()
    {
        state = 0;
        counter = 0;

        // Raised even when the search is cut short before the curves finish.
        if (OnSearchComplete != null)
            OnSearchComplete();

        if (lineUp != null)
            lineUp.enabled = false;
    }

    private void WaitForLineUp()
    {
        if (!lineUp.enabled)
            state++;
    }

    private void EvaluateSearchCurve()
    {
        float headYRotation = 0;
        float shoulderYRotation = 0;

        // speed is in curve lengths per second, e.g. speed 0.5 makes the curve phase last about 2
        // seconds.
        counter += Time.deltaTime * speed;

        headYRotation = headCurve.Evaluate(counter);
        shoulderYRotation = shoulderCurve.Evaluate(counter);

        headLeftRight.LookAt(headYRotation, true);
        shoulderLeftRight.LookAt(shoulderYRotation, true);

        // The frame that reaches 1 still applies its curve values before the component disables
        // itself.
        if (counter >= 1) enabled = false;
    }
}
