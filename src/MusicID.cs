/*
 * A plain component that stores an integer id and also exposes it through the ID property.
 */
using UnityEngine;

public class MusicID : MonoBehaviour {
    public int id;

    public int ID {
        get {
            return id;
        }
        set {
            id = value;
        }
    }

    private void Awake() {

    }
}
