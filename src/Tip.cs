using UnityEngine;

/// <summary>
/// level is a plain int, so values other than 0, 1 or 2 are accepted; a new Tip has a null sprite.
/// </summary>
[System.Serializable]
public struct Tip
{
    /// <summary>
    ///     Localization key needed to find the correct language.
    /// </summary>
    public string textKey;

    /// <summary>
    /// The sprite can be null.
    /// </summary>
    public Sprite sprite;
    
    /// <summary>
    /// 0 - Tooltip in the game in general, 1- Tooltip time in level, 2 - Tooltip time in level and first time showing it
    /// </summary>
    public int level;
}
