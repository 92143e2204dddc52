/*
 * Rotates the guard's head and shoulders back to base with ReturnToBase every frame at the current
 * speed. It disables itself once both deltaAngle values are below 1.5. The speed starts at
 * baseSpeed, and through IOverrideableSpeed it can be overridden until DisableOverrideSpeed
 * restores it.
 */
using UnityEngine;

public class LineUp : MonoBehaviour, IOverrideableSpeed
{
    HeadLeftRight headLeftRight;
    ShoulderLeftRight shoulderLeftRight;

    public float baseSpeed;

    [SerializeField]
    [ShowOnly]
    float speed;

    void Awake()
    {
        headLeftRight = GetComponent<HeadLeftRight>();
        shoulderLeftRight = GetComponent<ShoulderLeftRight>();

        // baseSpeed is read here and again in DisableOverrideSpeed. An override set earlier stays
        // in place across later enables.
        speed = baseSpeed;
    }

    void OnEnable()
    {
        headLeftRight.ReturnToBase(speed);
        shoulderLeftRight.ReturnToBase(speed);
    }

    void Update()
    {
        headLeftRight.ReturnToBase(speed);
        shoulderLeftRight.ReturnToBase(speed);

        if(headLeftRight.deltaAngle < 1.5f && shoulderLeftRight.deltaAngle < 1.5f)
        {
            enabled = false;
        }
    }

    public void EnableOverrideSpeed(float speed)
    {
        this.speed = speed;
    }

    public void DisableOverrideSpeed()
    {
        speed = baseSpeed;
    }
}
