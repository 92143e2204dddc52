// Stand-in for Unity's UnityEngine.Canvas and UnityEngine.CanvasGroup: switches and values kept as data.
namespace UnityEngine {
    public sealed class Canvas : Behaviour {
        public int sortingOrder;
    }

    public sealed class CanvasGroup : Behaviour {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }
}
