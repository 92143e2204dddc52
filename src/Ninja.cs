/// <summary>
/// Ninja identities, where PurpleNinja is zero and the other two follow in order.
/// </summary>
public enum Ninja
{
    PurpleNinja = 0,
    TurcusNinja,
    YellowNinja
}
