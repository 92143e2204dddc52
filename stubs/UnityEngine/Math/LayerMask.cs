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

        public int value {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal) {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        // "" for an unnamed or out-of-range layer.
        public static string LayerToName(int layer) {
            string name;
            if (layerNames.TryGetValue(layer, out name) && name != null) return name;
            return "";
        }

        // -1 when no layer has that name.
        public static int NameToLayer(string layerName) {
            if (string.IsNullOrEmpty(layerName)) return -1;
            foreach (KeyValuePair<int, string> pair in layerNames) {
                if (pair.Value == layerName && pair.Key >= 0 && pair.Key < 32) return pair.Key;
            }
            return -1;
        }

        // Bit mask of the named layers; unknown names are skipped.
        public static int GetMask(params string[] layerNames) {
            if (layerNames == null) throw new ArgumentNullException("layerNames");
            int mask = 0;
            foreach (string name in layerNames) {
                int layer = NameToLayer(name);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
