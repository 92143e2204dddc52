/*
 * Searches an animation curve by sampling for the time whose value lies nearest a target; a
 * curveLength of 0 or less returns 0.
 */
using UnityEngine;

public static class AnimationExtensions
{
    /// Returns the curve's time that closest matches the given normalized value
    public static float GetClosest(this AnimationCurve curve, float curveLength, float value)
    {
        float evalTime = 0;
        float accuracy = 50;
        float closestTime = 0;
        float dif;
        float closestDif = float.PositiveInfinity;

        // Steps from 0 by 1/50 = 0.02 up to but excluding curveLength, so a length of 1 checks 50
        // times; the strict < keeps the earliest of equal matches.
        for (; evalTime < curveLength; evalTime += 1f / accuracy)
        {
            dif = Mathm.Abs(curve.Evaluate(evalTime) - value);

            if (dif < closestDif)
            {
                closestDif = dif;
                closestTime = evalTime;
            }

            if (closestDif == 0)
            {
                break;
            }
        }

        return closestTime;
    }
}
