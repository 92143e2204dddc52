/*
 * Serializable interpolation curve kinds; Linear is set to 0 and each following member counts up
 * by one from it.
 */
using System;

[Serializable]
public enum InterpolationType
{
    Linear = 0,
    Sinerp,
    Coserp,
    SlerpLow,
    SlerpHigh,
    Berp,
    Hermite,
    SmoothStep,
    Bounce,
    EaseInEaseOut,
    BigEaseInSmallEaseOut,
    SCurve,
    BigInOutFastMid
}
