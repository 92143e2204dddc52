/*
 * Contract for assigning a Unity Sprite to an implementer through one setter.
 */
using UnityEngine;

internal interface ISprite
{
    void SetSprite(Sprite sprite);
}
