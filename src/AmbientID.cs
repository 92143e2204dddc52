/*
 * Exposes the integer field id as the IIdentificable ID, readable and writable.
 */
using UnityEngine;

public class AmbientID : MonoBehaviour, IIdentificable {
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
