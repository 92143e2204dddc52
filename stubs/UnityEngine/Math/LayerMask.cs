// Stand-in for Unity's UnityEngine.LayerMask: a 32-bit layer bit mask.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        private int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal) {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }
    }
}
