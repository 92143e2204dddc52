// The Menu scene (build index 0).
using UnityEngine;

namespace Host {
    public static class MenuScene {
        public static void Build() {
            Make.MainCamera(new Vector3(0f, 1f, -10f), Vector3.zero);
            Make.EventSystem();
        }
    }
}
