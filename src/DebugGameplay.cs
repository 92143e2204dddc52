/*
 * Holds four inspector flags; nothing in this class reads them.
 */
using UnityEngine;

public class DebugGameplay : MonoBehaviour {

    public bool isAssigningMinionControlState;
    public bool areEnemiesReadyToReset;
    
    public bool areNinjasReadyToPlay;
    public bool isCameraAtNinjaPosition;
}
