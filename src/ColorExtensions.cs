/*
 * Averages red, green and blue into an equal gray and keeps alpha unchanged.
 */
using UnityEngine;

public static class ColorExtensions
{
    public static Color GetGrayscale(this Color color)
    {
        float scale = (color.r + color.g + color.b) / 3f;
        return new Color(scale, scale, scale, color.a);
    }
}
