using UnityEngine;

/// <summary>
/// Screenshot mode: while enabled the listed HUD objects are hidden so only the scene is in the
/// shot; disabling shows them again. The logo can be hidden on its own from the debug keys.
/// </summary>
public class ScreenshotSequence : Singleton<ScreenshotSequence>
{
	public GameObject logo;

	public GameObject[] hideDuringScreenshots;

	private void Awake()
	{
		CacheSingleton(this);
	}

	private void OnEnable()
	{
		SetHudState(false);
	}

	private void OnDisable()
	{
		SetHudState(true);
	}

	private void SetHudState(bool state)
	{
		for (int i = 0; i < hideDuringScreenshots.Length; i++)
		{
			hideDuringScreenshots[i].SetActive(state);
		}
	}

	public void DebugHideLogo()
	{
		logo.SetActive(false);
	}
}
