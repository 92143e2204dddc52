/*
 * Keeps, in checkpointMap, which checkpoint each ninja id 0 to 2 will spawn at, and shows each
 * ninja's glyph only on its mapped checkpoint. Start fills the map from the individual checkpoint,
 * if there is one, and from the ID-0 checkpoint. The update and assign methods remap ninjas,
 * showing the new glyph and then hiding the rest, and Reset sends registered ninjas back to
 * checkpoint 0 or to an individual checkpoint's next one. Spawning starts by enabling the mapped
 * checkpoints, and position lookups go through the same map, which most methods index by keys 0, 1
 * and 2 directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckpointManager : Singleton<CheckpointManager>, INinjaPositions, IMethodTransform, IResetable {

    private List<BaseCheckpoint> checkpoints = new List<BaseCheckpoint>(7);

    private int currentID;
    private BaseCheckpoint currentCheckpoint;

    /// <summary>
    /// Keyed by ninja id. Several ninjas can map to one checkpoint: after Start, all of them map to
    /// the ID-0 one unless the individual checkpoint holds its own ninja.
    /// </summary>
    private Dictionary<int, BaseCheckpoint> checkpointMap = new Dictionary<int, BaseCheckpoint>(3);
    public Dictionary<int, BaseCheckpoint> CheckpointMap {
        get {
            return checkpointMap;
        }
    }

    private IndividualCheckpoint individualCheckpoint;

    void Awake() {
        CacheSingleton(this);
    }

    void Start() {

        // FindObjectsOfType returns only active objects, so a checkpoint that is inactive at Start
        // never enters the list, cannot be found by AssignNinjaToCheckpoint and is never hidden by
        // this class.
        checkpoints.AddRange(FindObjectsOfType<BaseCheckpoint>());

        individualCheckpoint = FindObjectOfType<IndividualCheckpoint>();

        // Added first, so the ContainsKey checks below leave its ninja on it instead of moving
        // that ninja to checkpoint 0.
        if (individualCheckpoint != null) {
            checkpointMap.Add(individualCheckpoint.ninjaID, individualCheckpoint);
        }

        for (int i = 0; i < checkpoints.Count; i++) {
            // If several checkpoints have ID 0, the first one found fills the map, because the
            // later ones find the keys already taken. If there is none, keys 0 to 2 stay missing
            // and later lookups throw KeyNotFoundException.
            if (checkpoints[i].ID == 0) {
                currentCheckpoint = checkpoints[i];

                if (!checkpointMap.ContainsKey(0)) {
                    checkpointMap.Add(0, currentCheckpoint);
                    ShowGlyph(0);
                }

                if (!checkpointMap.ContainsKey(1)) {
                    checkpointMap.Add(1, currentCheckpoint);
                    ShowGlyph(1);
                }

                if (!checkpointMap.ContainsKey(2)) {
                    checkpointMap.Add(2, currentCheckpoint);
                    ShowGlyph(2);
                }
            }
        }
    }

    [ContextMenu("Print")]
    void Print() {
        string message = string.Empty;

        foreach (KeyValuePair<int, BaseCheckpoint> pair in checkpointMap) {
            message += "Ninja:" + pair.Key + " --> Checkpoint:" + pair.Value.ID + " " + pair.Value.GetHashCode() + "\n";
        }

        Debug.Log(message);
    }

    private void HideGlyphs() {
        for (int i = 0; i < checkpoints.Count; i++) {

            // Glyph n is hidden on every checkpoint except the one ninja n maps to, so after a
            // remap only the mapped checkpoint keeps each ninja's glyph.
            if (checkpointMap[0] != checkpoints[i]) {
                checkpoints[i].HideGlyph(0);
            }

            if (checkpointMap[1] != checkpoints[i]) {
                checkpoints[i].HideGlyph(1);
            }

            if (checkpointMap[2] != checkpoints[i]) {
                checkpoints[i].HideGlyph(2);
            }
        }
    }

    private void ShowGlyph(int ninjaID) {

        // A ninja not in this level keeps its map entry but gets no glyph.
        if (!MinionManager.Instance.ThisLevelNinjas.Contains(ninjaID)) {
            return;
        }

        checkpointMap[ninjaID].ShowGlyph(ninjaID);
    }

    public Transform GetNinjaPosition(int id) {
        return checkpointMap[id].GetNinjaPosition(id);
    }

    //gets the transform of the first ninja that was dragged
    public Transform GetTransform() {

        // The first entry of ActiveNinjas decides which checkpoint is used; an empty list throws.
        int drivingNinjaID = DragManager.Instance.ActiveNinjas[0];
        return checkpointMap[drivingNinjaID].Tf;
    }

    public GenericCheckpoint GetCheckpoint() {

        int drivingNinjaID = DragManager.Instance.ActiveNinjas[0];
        // The cast throws InvalidCastException when the ninja maps to a checkpoint that is not a
        // GenericCheckpoint.
        return (GenericCheckpoint)checkpointMap[drivingNinjaID];
    }

    public Transform GetFirstSpawn() {

        for (int i = 0; i < checkpoints.Count; i++) {
            if (checkpoints[i].ID == 0) {
                return checkpoints[i].Tf;
            }
        }

        Debug.LogError("Spawnpoint not found");
        return null;
    }

    public void SpawnWithCurrentCheckpoints() {
        // Only the checkpoints of registered ninjas are enabled. A checkpoint shared by two ninjas
        // is simply enabled twice.
        for (int i = 0; i < 3; i++) {
            if (DragManager.Instance.RegisteredNinjas.Contains(i)) {
                checkpointMap[i].enabled = true;
            }
        }
    }

    public bool IsSpawning() {
        // True while any mapped checkpoint component is still enabled, including one mapped only
        // by an unregistered ninja.
        return checkpointMap[0].enabled
            || checkpointMap[1].enabled
            || checkpointMap[2].enabled;
    }

    public void UpdateCurrentCheckpoint(List<int> ninjaIDs, GenericCheckpoint checkpoint) {
        for (int i = 0; i < ninjaIDs.Count; i++) {
            checkpointMap[ninjaIDs[i]] = checkpoint;
            ShowGlyph(ninjaIDs[i]);
        }

        // This runs after every new glyph is shown, and because it skips mapped checkpoints, the
        // new glyphs stay while the old ones disappear.
        HideGlyphs();
    }

    public void UpdateCurrentCheckpoint(int ninjaID, IndividualCheckpoint checkpoint) {
        checkpointMap[ninjaID] = checkpoint;
        ShowGlyph(ninjaID);
        HideGlyphs();
    }

    public void AssignNinjaToCheckpoint(int ninjaID, int checkpointID) {

        // The first checkpoint with a matching ID wins. If none matches, the map is left as it was
        // and an error is only logged.
        for (int i = 0; i < checkpoints.Count; i++) {
            if (checkpoints[i].ID == checkpointID) {
                checkpointMap[ninjaID] = checkpoints[i];
                checkpoints[i].Show();
                ShowGlyph(ninjaID);

                HideGlyphs();

                return;
            }
        }

        Debug.LogError("Checkpoint with ID=" + checkpointID + " not found! Please add checkpoint to scene");
    }

    public void Reset() {

        // The ninja reassignment reruns for every checkpoint in the list and gives the same map
        // each time; doing it before the hide test means that test sees the final mapping. For
        // example, if ninja 1's individual checkpoint is activated with nextCheckpointID 4, ninja
        // 1 goes to checkpoint 4 and ninjas 0 and 2 go to 0, so any checkpoint whose ID is not 0
        // and which no ninja maps to is hidden. With an empty list, nothing is reassigned.
        for (int i = 0; i < checkpoints.Count; i++) {

            //re-assign checkpoint to ninjas that should spawn there
            for (int j = 0; j < 3; j++) {

                if (!DragManager.Instance.RegisteredNinjas.Contains(j)) {
                    continue;
                }

                //if the reset ninja has a personal checkpoint and it's not activated, do nothing
                if (individualCheckpoint != null) {

                    //reset ninja never finished his path
                    if (!individualCheckpoint.IsActivated && individualCheckpoint.ninjaID == j) {
                        continue;
                    }
                    //reset ninja should spawn on his individual checkpoint
                    else if (individualCheckpoint.ninjaID == j && individualCheckpoint.IsActivated) {
                        this.AssignNinjaToCheckpoint(j, individualCheckpoint.nextCheckpointID);
                        continue;
                    }
                }

                //normal ninja spawns
                if (checkpointMap[j] != individualCheckpoint) {
                    this.AssignNinjaToCheckpoint(j, 0);
                }
            }

            // Checkpoint 0 is never hidden or deactivated, so it always remains the fallback
            // spawn; nor is a checkpoint a ninja was just mapped to, such as an individual
            // checkpoint's next one, so it stays shown as that ninja's spawn.
            if (checkpoints[i].ID != 0 && !checkpointMap.ContainsValue(checkpoints[i])) {
                checkpoints[i].Hide();
                checkpoints[i].IsActivated = false;
            }     
        }
    }

    public bool IsNinjaAssignedToThisCheckpoint(int ninjaID, BaseCheckpoint checkpoint) {
        return checkpointMap[ninjaID] == checkpoint; 
    }

    public bool IsOnlyFirstCheckpointActivated() {
        bool isOnlyFirstCheckpointReached = true;
        // ANDs over every checkpoint: true only when each ID-0 checkpoint is activated and no
        // other is. An empty list, or one with no ID-0 checkpoint and none activated, also gives
        // true.
        for (int i = 0; i < checkpoints.Count; i++) {
            if(checkpoints[i].ID == 0) {
                isOnlyFirstCheckpointReached &= checkpoints[i].IsActivated;
            }
            else {
                isOnlyFirstCheckpointReached &= !checkpoints[i].IsActivated;
            }
        }

        return isOnlyFirstCheckpointReached;
    }
}
