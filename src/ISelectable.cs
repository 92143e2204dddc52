/// <summary>
/// Two-method contract that moves an object between selected and deselected states.
/// </summary>
internal interface ISelectable
{
    void Select();
    void Deselect();
}
