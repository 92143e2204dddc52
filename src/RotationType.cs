/*
 * Serializable rotation methods: towards, lerp or slerp, with Towards as the zero default.
 */
using System;

[Serializable]
public enum RotationType
{
    Towards = 0,
    Lerp,
    Slerp
}
