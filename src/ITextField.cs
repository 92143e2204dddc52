/// <summary>
/// Contract for assigning a string as the text of a field.
/// </summary>
public interface ITextField
{
    void SetText(string str);
}
