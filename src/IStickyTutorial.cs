/// <summary>
/// Single-method contract for activating a tutorial element, taking no arguments and returning
/// nothing.
/// </summary>
public interface IStickyTutorial
{
    void Activate();
}
