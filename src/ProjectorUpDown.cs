/*
 * Adds no members of its own, so its behaviour comes entirely from TargetRotationGuard.
 */
using UnityEngine;

public class ProjectorUpDown : TargetRotationGuard
{
}
