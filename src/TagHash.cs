/// <summary>
/// Static class that holds two compile-time tag string constants, bomb and guard.
/// </summary>
public static class TagHash
{
    public const string Bomb    = "bomb";
    public const string Guard   = "guard";
}
