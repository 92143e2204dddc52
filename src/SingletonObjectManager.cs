/*
 * Adds a lazily found static instance of T to an object manager; every access while it is null
 * repeats the scene search and logs an error when none is found.
 */
using UnityEngine;
/// <summary>
/// A singleton object manager.
/// </summary>
public class SingletonObjectManager<T, Tobj> : ObjectManager<Tobj> where T : MonoBehaviour where Tobj : Component {

	protected static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
					Debug.LogError("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
			}
			return instance;
		}
	}
}
