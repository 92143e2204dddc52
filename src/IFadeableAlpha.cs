/// <summary>
/// Something whose alpha fades in and out over time.
/// </summary>
public interface IFadeableAlpha {
	void FadeIn();
	void FadeOut();
}
