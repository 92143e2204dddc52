/// <summary>
/// Single-method contract for toggling an implementer, taking no arguments and returning nothing.
/// </summary>
public interface IToggleable
{
    void Toggle();
}
