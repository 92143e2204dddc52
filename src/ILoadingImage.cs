/// <summary>
/// A screen that can show and hide its loading image.
/// </summary>
public interface ILoadingImage {
	void ShowLoadingImage();
	void HideLoadingImage();
}
