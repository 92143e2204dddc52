/// <summary>
/// Contract for toggling, showing or hiding a canvas group on an implementer.
/// </summary>
internal interface IToggleableCanvasGroup
{
    void ToggleCanvasGroup();
    void ShowCanvasGroup();
    void HideCanvasGroup();
}
