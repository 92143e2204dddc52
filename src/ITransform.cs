/*
 * Exposes a read-only Unity Transform through a single property named Tf.
 */
using UnityEngine;

public interface ITransform
{
    Transform Tf { get; }
}
