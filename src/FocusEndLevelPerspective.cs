/*
 * Caches itself as its Singleton instance during Awake and does nothing else.
 */
using UnityEngine;

public class FocusEndLevelPerspective: Singleton<FocusEndLevelPerspective>
{
	private void Awake()
	{
        CacheSingleton(this);
	}
}
