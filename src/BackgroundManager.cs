using UnityEngine;

/// <summary>
/// The coloured backgrounds behind the wheel, one a ninja ID: the current ninja's is shown, the
/// others are hidden.
/// </summary>
public class BackgroundManager : Singleton<BackgroundManager>
{
	public GameObject[] backgrounds;

	private void Awake()
	{
		CacheSingleton(this);
	}

	public void Show(int id)
	{
		backgrounds[id].SetActive(true);
	}

	public void Hide(int id)
	{
		backgrounds[id].SetActive(false);
	}
}
