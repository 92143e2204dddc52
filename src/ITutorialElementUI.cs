/// <summary>
/// A tutorial element on screen that can be shown and hidden and reports whether it is visible.
/// </summary>
public interface ITutorialElementUI {
	bool IsVisible { get; }
	bool IsHidden { get; }

	void Show();
	void Hide();
}
