/*
 * Gives each T one shared static reference: Instance searches the scene whenever it is null and
 * logs when none or several exist, Exists searches at most once, ExistsNoSearch only reads the
 * cache.
 */
using UnityEngine;

public class Singleton<T> : BaseBehaviour where T : MonoBehaviour {
	protected static T instance;
	/// <summary>
	/// Static fields are separate per T, so each type has its own one-time search flag; once set,
	/// Exists never searches again.
	/// </summary>
	static bool hasSearched = false;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T>();
				var objects = FindObjectsOfType<T>();
				if (objects.Length > 1) {
					Debug.LogError("Multiple instances of " + typeof(T) + " exists in the scene.");
				}
				if (instance == null)
					Debug.LogError("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
			}
			return instance;
		}
	}
	public static bool Exists {
		get {
			if (instance == null && !hasSearched) {
				instance = FindObjectOfType<T>();
				hasSearched = true;
			}
			return !(instance == null);
		}
	}
	public static bool ExistsNoSearch {
		get {
			return !(instance == null);
		}
	}

	public static void CacheSingletonWithSearch () {
		instance = FindObjectOfType<T>();
	}

	public static void CacheSingleton(T obj) {
		instance = obj;
	}
}
