/*
 * Contract for an object that follows the Transform passed to its follow call.
 */
using UnityEngine;

public interface ISharpFollower
{
    void SharpFollow(Transform obj);
}
