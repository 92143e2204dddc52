/*
 * Collects every Animator under the scene objects named STATIC and DYNAMIC once, in Start, then
 * switches them all on or off together, from code or from the inspector context menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimatorManager : Singleton<AnimatorManager> {

    GameObject staticObjectsRoot;
    GameObject dynamicObjectsRoot;
    List<Animator> worldAnimators; 

    void Awake() {
        CacheSingleton(this);
    }

    void Start() {

        // GameObject.Find returns null when no active object has the name, and the AddRange calls
        // below then throw, so both roots must exist and be active at Start.
        staticObjectsRoot = GameObject.Find("STATIC");
        dynamicObjectsRoot = GameObject.Find("DYNAMIC");

        worldAnimators = new List<Animator>();

        //get all animators from children
        worldAnimators.AddRange(staticObjectsRoot.GetComponentsInChildren<Animator>());
        worldAnimators.AddRange(dynamicObjectsRoot.GetComponentsInChildren<Animator>());
    }

    [ContextMenu("Enable World Animators")]
    public void EnableWorldAnimators () {
        for (int i = 0; i < worldAnimators.Count; i++) {
            worldAnimators[i].enabled = true;
        }
    }

    [ContextMenu("Disable World Animators")]
    public void DisableWorldAnimators() {
        for (int i = 0; i < worldAnimators.Count; i++) {
            worldAnimators[i].enabled = false;
        }
    }
}
