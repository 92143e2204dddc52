/*
 * Exposes a read-only array of tutorial sprites and one read-only tutorial icon sprite.
 */
using UnityEngine;

public interface ITutorialSprites
{
    Sprite[] TutorialSprite { get; }
    Sprite TutorialIcon { get; }
}
