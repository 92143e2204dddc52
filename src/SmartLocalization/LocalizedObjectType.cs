using UnityEngine;

namespace SmartLocalization
{
    /// <summary>
    /// Characterizes the type of a LocalizedObject.
    /// </summary>
    public enum LocalizedObjectType
    {
        STRING,
        GAME_OBJECT,
        AUDIO,
        TEXTURE,
        TEXT_ASSET,
        FONT,
        /// <summary>
        /// INVALID is last, with value 6; inserting a type above it renumbers it.
        /// </summary>
        INVALID
    }
}
