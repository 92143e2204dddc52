/*
 * Caches itself as its Singleton instance during Awake and does nothing else.
 */
using UnityEngine;

public class FocusBeginLevelPerspective: Singleton<FocusBeginLevelPerspective>
{
	private void Awake()
	{
        CacheSingleton(this);
	}
}
