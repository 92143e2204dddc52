using UnityEngine;

/// <summary>
/// Base of the managers that look after components of type T; SingletonObjectManager adds the
/// cached instance.
/// </summary>
public class ObjectManager<T> : MonoBehaviour where T : Component {
}
