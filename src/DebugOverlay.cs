using UnityEngine;

/// <summary>
/// The developer's overlay: the FPS counters and the in-game debug controls, shown and hidden
/// together.
/// </summary>
public class DebugOverlay : Singleton<DebugOverlay>
{
	private bool isShown = true;

	void Awake()
	{
		CacheSingleton(this);
	}

	/// <summary>
	/// Hides the debug canvases when they show, and shows them when hidden.
	/// </summary>
	public void Toggle()
	{
		isShown = !isShown;
		if(isShown)
		{
			Singleton<CanvasFPS>.Instance.Show();
			Singleton<InGameDebugControl>.Instance.ShowCanvasGroup();
		}
		else
		{
			Singleton<CanvasFPS>.Instance.Hide();
			Singleton<InGameDebugControl>.Instance.HideCanvasGroup();
		}
	}
}
