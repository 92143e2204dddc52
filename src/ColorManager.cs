/*
 * Returns a color from the inspector-filled colors array by index, falling back to white.
 */
using UnityEngine;

public class ColorManager : Singleton<ColorManager> {

    public Color[] colors;

    void Awake() {
        CacheSingleton(this);
    }

    public Color GetColor(int id) {
        // An id at or past the array's end gives white; a negative id passes this check and
        // throws.
        if (colors.Length > id) {
            return colors[id];
        }

        return Color.white;
    }
}
