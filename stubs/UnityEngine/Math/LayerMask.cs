// Stand-in for Unity's UnityEngine.LayerMask: a 32-bit layer bit mask, with layer names from a fixed built-in table.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        private int m_Mask;

        // Layer index -> name. Holds Unity's built-in layers; other stand-in code in this
        // assembly may add the project's own layers here.
        internal static readonly Dictionary<int, string> layerNames = new Dictionary<int, string> {
            { 0, "Default" },
            { 1, "TransparentFX" },
            { 2, "Ignore Raycast" },
            { 4, "Water" },
            { 5, "UI" },
        };

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal) {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        // "" for an unnamed or out-of-range layer.

        // -1 when no layer has that name.

        // Bit mask of the named layers; unknown names are skipped.
    }
}
