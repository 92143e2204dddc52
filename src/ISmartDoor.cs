/*
 * Door contract that combines identification, reset, targeting and game object access with open,
 * close and forced-close operations.
 */
using UnityEngine;

public interface ISmartDoor : IIdentificable, IResetable, ITargetable, IGameobject
{
    bool UseSpark { get; }
    bool IsOpen { get; }

    void Open(bool playSounds);
    void Close();
    void ForceClose();
}
