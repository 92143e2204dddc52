/*
 * Subclass of RotatableBounds that adds no members of its own.
 */
using UnityEngine;

public class MainRotatableBounds : RotatableBounds {}
