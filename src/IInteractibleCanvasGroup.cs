/// <summary>
/// A canvas group whose controls can be made to take input or not.
/// </summary>
public interface IInteractibleCanvasGroup {
	void ActivateCanvasGroup();
	void DeactivateCanvasGroup();
}
