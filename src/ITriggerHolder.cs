/*
 * Contract that lets outside code pass a collider to handle a trigger exit.
 */
using UnityEngine;

public interface ITriggerHolder
{
    void ExitTriggerExternal(Collider other);
}
