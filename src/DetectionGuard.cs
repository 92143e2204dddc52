/*
 * Checks line of sight from the guard's head to a target with a linecast against raycastMask.
 * Volumetric-light detection does that check only when useVolumetricLight is set.
 */
using UnityEngine;

public class DetectionGuard : BaseBehaviour
{
    public Transform head;
    public LayerMask raycastMask;
    public bool useVolumetricLight;
    public bool useNoise;
    Target currentTarget;

    bool IsNinjaVisible(Transform ninja)
    {
        // Any collider on raycastMask between head and target counts as blocking, so the target is
        // reported as not visible.
        if(Physics.Linecast(head.position, ninja.position, raycastMask))
            return false;

        return true;
    }

    public void DetectVolumetricLight(Transform target)
    {
        if(!useVolumetricLight)
            return;

        if(IsNinjaVisible(target))
        {
        }
    }
}
