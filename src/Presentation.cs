using UnityEngine;

/// <summary>
/// Marks a presentation scene, one that runs its own music: while it exists MusicManager swaps clips
/// but never fades them in by itself.
/// </summary>
public class Presentation : Singleton<Presentation>
{
	private void Awake()
	{
		CacheSingleton(this);
	}
}
