/*
 * Single-method contract for aligning an implementer, taking no arguments and returning nothing.
 */
using UnityEngine;

internal interface IWorldZero
{
    void Align();
}
