/*
 * Contract for attaching an object to a given Transform and later stopping that.
 */
using UnityEngine;

public interface IStick
{
    void StickToObject(Transform obj);
    void StopSticking();
}
