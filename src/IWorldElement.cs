/*
 * Contract for a world element that is initialized under a parent Transform and can be shown or
 * hidden.
 */
using UnityEngine;

internal interface IWorldElement
{
    void Initialize(Transform parent);
    void Show();
    void Hide();
}
