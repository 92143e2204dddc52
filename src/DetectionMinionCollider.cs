/*
 * Passes detectability and targeting through to the parent DetectionMinion, and reports trigger
 * contacts with objects tagged "minion" to the parent's IDetectingIdentificable. Each newly seen
 * collider is cached together with its parent's components in three lists kept at matching
 * indices, so repeat contacts reuse the same lookups.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ninja's collider that others meet it by. Robots also look for the ninja's detectable and
/// target on it, so it answers for the ninja's DetectionMinion.
/// </summary>
public class DetectionMinionCollider : BaseBehaviour, IDetectable, ITargetable
{
    private IDetectingIdentificable iDetecting;
    private DetectionMinion detectionMinion;
    private List<Collider> colliders = new List<Collider>(3);
    private List<IIdentificable> iIdentificables = new List<IIdentificable>(3);
    private List<IGroupable> iGroupables = new List<IGroupable>(3);
    private LogicMinion otherSlaveMinion;
    private const string minionTag = "minion";

    void Awake()
    {
        iDetecting = GetComponentInParent<IDetectingIdentificable>();
        detectionMinion = GetComponentInParent<DetectionMinion>();
    }

    public bool IsDetectable
    {
        get { return detectionMinion.IsDetectable; }
        set { detectionMinion.IsDetectable = value; }
    }

    public Target GetTarget()
    {
        return detectionMinion.GetTarget();
    }

    void OnTriggerEnter(Collider other)
    {
        int okIndex = -1;

        // With no IDetectingIdentificable in the parents, iDetecting is null and every contact is
        // ignored.
        if (iDetecting != null && other.CompareTag(minionTag))
        {
            if (!colliders.Contains(other))
            {
                colliders.Add(other);
                // The components are read from the collider's parent transform, so a minion's
                // trigger collider is expected to sit under the object that carries them.
                iIdentificables.Add(other.transform.parent.GetComponent<IIdentificable>());
                iGroupables.Add(other.transform.parent.GetComponent<IGroupable>());
            }

            // The collider was just added if it was missing, so this search always finds an index.
            // The lists are never cleared, so entries live as long as this component.
            for (int i = 0; i < colliders.Count; i++)
            {
                if (colliders[i] == other)
                {
                    okIndex = i;
                    break;
                }
            }

            iDetecting.Detected(iIdentificables[okIndex], iGroupables[okIndex]);
        }
    }
}
