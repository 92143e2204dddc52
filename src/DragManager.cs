using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/* Responsible for all activity in the wheel includging interacting with containers.
 * 
 * Not supposed to be the actual listeners of the UI streams, external classes are managing a persons input
 * and deligates that to this class, that manages groups of generic ui "drags" and determines the wheel status and how that is affected.
 * 
 * Things that are generic in this class, I.e no minion specific logic included:
 * 1. Drag heads to wheel, or second and third slot
 * 2. Execute drag from wheel and into container, or tween back to wheel (I.e the ContainerManager takes care of the actual head object)
 * 3. Switch heads between wheel and containers
 * 4. Keep track of wheel id:s versus heads.
 */
public class DragManager : Singleton<DragManager>, IHideable {
    #region Singelton magic
    void Awake() {
        Singleton<DragManager>.CacheSingleton(this);
        canActionButton = true;
        isVisible = true;
        FindAndInitializeHeads();
        enableAreas.AddRange(GetComponentsInChildren<DragHeadEnableAreaUI>());
    }
    #endregion

    #region MonoBehaviour
    void Start() {

    }
	#endregion

    private IEnumerator AllowDoubleClickRoutine() {
        canDoubleClick = true;
        // Real time is used so the window still closes while game time is scaled or paused.
        yield return Yielders.GetRealTime(doubleClickTime);
        canDoubleClick = false;
    }

    private IEnumerator AllowActionButtonAfterSeconds() {
        canActionButton = false;
        yield return Yielders.GetRealTime(disableActionButtonTime);
        canActionButton = true;
    }

    private void AllowDoubleClick(int doubleClickId) {
        this.doubleClickId = doubleClickId;
        // A window still open from an earlier tap would close this one early.
        if (doubleClickRoutine != null) {
            StopCoroutine(doubleClickRoutine);
        }
        doubleClickRoutine = AllowDoubleClickRoutine();
        StartCoroutine(doubleClickRoutine);
    }

    private void FindAndInitializeHeads() {
        for (int i = 0; i < allHeads.Count; i++) {
            Register(allHeads[i]);
        }
    }

    private GameObject GetHeadWithID(int id) {
        for (int i = 0; i < allHeads.Count; i++) {
            IIdentificableUI iui = allHeads[i].GetComponent<IIdentificableUI>();
            if (iui.ID == id) {
                return allHeads[i];
            }
        }
        return null;
    }

    /* All heads have a position in all wheel states and rest positions that they have been assigned
     * But, when heads are in the reset position, some lose the visibility. This method will iterate over the
     * visible heads and report which one that is of the position that is specified.
     * 
     * This is a nice example to how the wheel differs from the containers. */
    private GameObject GetHeadWithPosition(int position) {
        for (int i = 0; i < wheelIDs.Count; i++) {
            GameObject go = GetHeadWithID(wheelIDs[i]);
            IPositionableUI p = go.GetComponent<IPositionableUI>();
            IVisibleState v = go.GetComponent<IVisibleState>();
            if (p.CurrentPosition == position && v.IsVisible) {
                return go;
            }
        }
        return null;
    }

    private List<int> GetOthersInWheel(int id) {
        var others = new List<int>();
        for (int i = 0; i < wheelIDs.Count; i++) {
            if (wheelIDs[i] != id) {
                others.Add(wheelIDs[i]);
            }
        }
        return others;
    }

    /// <summary>
    /// Fills container 0 first, then container 1; with both taken the head is already removed from
    /// wheelIDs but goes nowhere, so callers must keep a free container.
    /// </summary>
    private void ExitWheel(int id) {
        wheelIDs.SafeRemove(id);
        if(GameplayManager.ExistsNoSearch && UIAudioManager.ExistsNoSearch && GameplayManager.Instance.IsPlaying) {
            UIAudioManager.Instance.PlayLeaveNinjaBehind();
        }
        if (containerIDs0.IsEmpty()) {
            containerIDs0.SafeAdd(id);
            RectTransform trans = ContainerManager.Instance.GetTransform(0, 0);
            GetHeadWithID(id).GetComponent<IContainerUI>().AttachToContainer(trans);
            ReOrderWheel();
        }
        else if(containerIDs1.IsEmpty()) {
            containerIDs1.SafeAdd(id);
            RectTransform trans = ContainerManager.Instance.GetTransform(1, 0);
            GetHeadWithID(id).GetComponent<IContainerUI>().AttachToContainer(trans);
            ReOrderWheel();
        }
        else {
            Debug.LogError("This should not happen");
        }
    }

    /// <summary>
    /// All heads in IDs go into the same container at slots 0, 1, ... in list order; only one leave
    /// sound plays for the group.
    /// </summary>
    private void ExitWheelGroup(List<int> IDs) {
        int count = 0;
        int _id = -1;
        if(GameplayManager.ExistsNoSearch && UIAudioManager.ExistsNoSearch && GameplayManager.Instance.IsPlaying) {
            UIAudioManager.Instance.PlayLeaveNinjaBehind();
        }

        if (containerIDs0.IsEmpty()) {
            for (int i = 0; i < IDs.Count; i++) {
                _id = IDs[i];
                wheelIDs.SafeRemove(_id);
                containerIDs0.SafeAdd(_id);
                RectTransform trans = ContainerManager.Instance.GetTransform(0, count);
                GetHeadWithID(_id).GetComponent<IContainerUI>().AttachToContainer(trans);
                count++;
                // Reorders after each head so the wheel order and control state follow every
                // removal, not only the last.
                ReOrderWheel();
            }
        }
        else if(containerIDs1.IsEmpty()) {
            for (int i = 0; i < IDs.Count; i++) {
                _id = IDs[i];
                wheelIDs.SafeRemove(_id);
                containerIDs1.SafeAdd(_id);
                RectTransform trans = ContainerManager.Instance.GetTransform(1, count);
                GetHeadWithID(_id).GetComponent<IContainerUI>().AttachToContainer(trans);
                count++;
                ReOrderWheel();
            }
        }
        else {
            Debug.LogError("This should not happen");
        }
    }

    /* Example of a method we want to hide from users so that are no invalid states for the container, wheel and root.
     * If there is only one ninja behind, we can add it to the other container without deleting any state. */
    [ContextMenu("Combine containers")]
    private void CombineContainers() {
        // Only merges single heads; the moved head takes slot 1 of container 0 because slot 0 is
        // occupied.
        if (containerIDs0.Count == 1 && containerIDs1.Count == 1) {
            var id = containerIDs1[0];
            containerIDs1.SafeRemove(id);
            containerIDs0.SafeAdd(id);

            RectTransform trans = ContainerManager.Instance.GetTransform(0, 1);
            GetHeadWithID(id).GetComponent<IContainerUI>().AttachToContainer(trans);
        }
    }
	
    /* Example of a method we want to hide from users so that are no invalid states for the container, wheel and root.
     * If there is one container that is full and a free slot, we can take one out and put it in the other container. */
	[ContextMenu("Separate Containers")]
    private void SeparateContainers() {
        List<int> fromContainer = null;
        List<int> toContainer = null;

        int toID = -1;
        if (containerIDs0.Count == 2) {
            fromContainer = containerIDs0;
            toContainer = containerIDs1;
            toID = 1;
        }
        else if (containerIDs1.Count == 2) {
            fromContainer = containerIDs1;
            toContainer = containerIDs0;
            toID = 0;
        }
        else {
            return;
        }
        // Index 1 is the second head of the full container; the first stays put in slot 0.
        var id = fromContainer[1];
        fromContainer.SafeRemove(id);
        toContainer.SafeAdd(id);

        RectTransform trans = ContainerManager.Instance.GetTransform(toID, 0);
        GetHeadWithID(id).GetComponent<IContainerUI>().AttachToContainer(trans);
    }

    /// <summary>
    /// Swaps the whole wheel with one container: the container's heads become the wheel in their
    /// stored order, and the former wheel heads fill that container from slot 0.
    /// </summary>
    private void SwitchMinions(ref List<int> container, int containerID) {
        isRearranging = true;
        GameObject go;
        List<int> back = new List<int>();

        // Copied before clearing because wheelIDs is emptied and refilled below.
        foreach (var id in wheelIDs) {
            back.SafeAdd(id);
        }
        wheelIDs.Clear();   //no NP because we use the IDs above.
        for (int i = 0; i < container.Count; i++) {
            go = GetHeadWithID(container[i]);
            go.GetComponent<IWheelUI>().AttachToWheel();
            wheelIDs.Add(container[i]);
        }
        container.Clear();
        for (int i = 0; i < back.Count; i++) {
            container.SafeAdd(back[i]);
            RectTransform trans = ContainerManager.Instance.GetTransform(containerID, i);
            GetHeadWithID(back[i]).GetComponent<IContainerUI>().AttachToContainer(trans);
        }
        ReOrderWheel();
        isRearranging = false;
    }

    /// <summary>
    /// Appends the container's heads after those already in the wheel, so the current head at index
    /// 0 stays current.
    /// </summary>
    private void AttachMinions(ref List<int> container, int containerID) {
        if (container.IsEmpty()) {
            return;
        }
        isRearranging = true;
        GameObject go;

        for (int i = 0; i < container.Count; i++) {
            go = GetHeadWithID(container[i]);
            wheelIDs.SafeAdd(container[i]);
            go.GetComponent<IWheelUI>().AttachToWheel();
        }
        container.Clear();
        Singleton<MinionManager>.Instance.AssignMinionControlState();
        UpdateEnableAreas();
        isRearranging = false;
    }

    /// <summary>
    /// Leaves isRearranging set; every caller clears it after its own steps so IsOperating stays
    /// true for the whole change.
    /// </summary>
    private void ReOrderWheel() {
        isRearranging = true;
        AssignWheelDisplayOrder();
        AssignContainersDisplayOrder();
        AssignIlluminations();

        UpdateEnableAreas();
        Singleton<MinionManager>.Instance.AssignMinionControlState();
    }


    private void ForceHideAll() {
        for (int i = 0; i < freeWheelIDs.Count; i++) {
            var id = freeWheelIDs[i];
            var go = GetHeadWithID(id);
            /* Force unnecessary actors to invisible as the wheels are reset */
            go.GetComponent<IHideable>().Hide();
            Singleton<BackgroundManager>.Instance.Hide(id);
        }
    }

    private void AssignIlluminations() {
        GameObject go;
        int id;

		//If the wheel is to be hidden
        if (!isVisible) {
            /* Hides all minions and their rings when we are playing a round */
            for (int i = 0; i < wheelIDs.Count; i++) {
                id = wheelIDs[i];
                go = GetHeadWithID(id);
                go.GetComponent<IHideable>().Hide();
                Singleton<BackgroundManager>.Instance.Hide(id);
            }
            return;
        }

        // Index 0 is the active head: it alone is selected and, with backgrounds on, gets its
        // background shown.
        for (int i = 0; i < wheelIDs.Count; i++) {
            id = wheelIDs[i];
            go = GetHeadWithID(id);
            if (i == 0) {
                go.GetComponent<IHideable>().Show();
                go.GetComponent<ISelectable>().Select();
                if(useBackgrounds) {
                    Singleton<BackgroundManager>.Instance.Show(id);
                }
            }
            else {
                go.GetComponent<IHideable>().Show();
                go.GetComponent<ISelectable>().Deselect();
                if(useBackgrounds) {
                    Singleton<BackgroundManager>.Instance.Hide(id);
                }
            }
        }

        // Heads that exist but are not in the wheel (in a container or never registered) lose
        // selection and background.
        for (int i = 0; i < freeWheelIDs.Count; i++) {
            id = freeWheelIDs[i];
            if (!wheelIDs.Contains(id)) {
                go = GetHeadWithID(id);
                go.GetComponent<ISelectable>().Deselect();
                if(useBackgrounds) {
                    Singleton<BackgroundManager>.Instance.Hide(id);
                }
            }
        }

        AssignWheelDisplayOrder();
    }

    private void AssignContainersDisplayOrder() {
        /* Handled in PlayerGraphics */
    }

    /// <summary>
    /// With one container holding two heads, its first head is passed as the second in draw order;
    /// otherwise -1. Throws if the wheel is empty.
    /// </summary>
    private void AssignWheelDisplayOrder() {
        int secondMinion = -1;
        if (containerIDs0.Count == 2) {
            secondMinion = containerIDs0[0];
        }
        else if (containerIDs1.Count == 2) {
            secondMinion = containerIDs1[0];
        }
        if(useBackgrounds) {
            WheelGraphicsOrderManager.Instance.AssignOrder(wheelIDs[0], secondMinion);
        }
    }

    /// <summary>
    /// Keeps the double-tapped head in the wheel and sends every other wheel head into one
    /// container.
    /// </summary>
    private void DoubleClick() {
        StopCoroutine(doubleClickRoutine);
        canDoubleClick = false;
        doubleClickId = -1;

        var takeID = currentHead.GetComponent<IIdentificableUI>().ID;
        currentHead = null;
        ExitWheelGroup(GetOthersInWheel(takeID));
        ReOrderWheel();
        isRearranging = false;
    }

    /// <summary>
    /// A second tap counts only inside the window opened by the first and on the same head.
    /// </summary>
    private bool CanIDoubleClick(int newId) {
        if (!canDoubleClick) {
            return false;
        }
        return newId == doubleClickId;
    }

    /// <summary>
    /// Checkpoint regrouping indexes CheckpointMap by head ID, so the map must hold entries for IDs
    /// 0, 1 and 2. All three equal pulls both containers back into the wheel; all three different
    /// leaves each head apart; otherwise exactly two heads share a checkpoint.
    /// </summary>
    private void AssignSpawnOrder() {
        var map = CheckpointManager.Instance.CheckpointMap;
        if(map[0] == map[1] && map[0] == map[2] && map[1] == map[2]) {
            AttachMinions(ref containerIDs0, 0);
            AttachMinions(ref containerIDs1, 1);
        }
        else if(map[0] != map[1] && map[0] != map[2] && map[1] != map[2]) {
            // Walks backwards so removing from wheelIDs does not shift the indices still to visit,
            // and stops above index 0 so the current head stays. With three heads, 2 goes to
            // container 0 and 1 to container 1.
            for (int i = wheelIDs.Count - 1; i > 0; i--) {
                ExitWheel(wheelIDs[i]);
            }
            // Runs only if both exits landed in one container; with one head per container it
            // returns without change.
            SeparateContainers();
        }
        else {
            // Read before the count checks, so an empty wheel throws here.
            int source = wheelIDs[0];
            if (wheelIDs.Count == 1) {
                return;
            }
            if (wheelIDs.Count == 2) {
                // With fewer than two registered heads the second wheel entry has no partner to
                // compare against on the map, so nothing is moved.
                if (registeredIDs.Count < 2) {
                    return;
                }
                int second = wheelIDs[1];
                if(map[source] != map[second]) {
                    ExitWheel(second);
                    // Needs a third registered head, since both containers are indexed at [0]
                    // below and must each hold one head after the exit above.
                    if(registeredIDs.Count < 3) {
                        return;
                    }
                    if(map[containerIDs0[0]] == map[containerIDs1[0]]) {
                        CombineContainers();
                    }
                    else if (map[containerIDs0[0]] == map[source]) {
                        JoinWheel(containerIDs0[0]);
                    }
                    else if (map[containerIDs1[0]] == map[source]) {
                        JoinWheel(containerIDs1[0]);
                    }
                }
            }
            else if (wheelIDs.Count == 3) {
                // When the two followers share a checkpoint they leave together in one container,
                // keeping them grouped.
                if(map[wheelIDs[1]] == map[wheelIDs[2]]) {
                    ExitWheelGroup(GetOthersInWheel(source));
                    return;
                }
                if(map[source] == map[wheelIDs[1]]) {
                    ExitWheel(wheelIDs[2]);
                    return;
                }
                if (map[source] == map[wheelIDs[2]]) {
                    ExitWheel(wheelIDs[1]);
                    return;
                }
            }
        }
    }

    private void UpdateEnableAreas() {
        for (int i = 0; i < enableAreas.Count; i++) {
            int areaPosition = enableAreas[i].areaPosition;
            // The area number is compared against wheel IDs, so each area is tied to the head with
            // that ID and is live only while that head is in the wheel.
            if (wheelIDs.Contains(areaPosition)) {
                enableAreas[i].enabled = true;
            }
            else {
                enableAreas[i].enabled = false;
            }
        }
    }

    #region Properties
    public bool IsDragging { get { return currentHead != null; } }
    public bool IsOperating { get { return IsDragging || isRearranging; } }
    public int CurrentNinja { get { return wheelIDs[0]; } }
    public List<int> ActiveNinjas { get { return wheelIDs; } }
    public List<int> RegisteredNinjas { get { return registeredIDs; } }
    public bool CanActionButton { get { return canActionButton; } }
    /// <summary>
    /// Refills one shared list on each read; callers holding the result see it change on the next
    /// read.
    /// </summary>
    public List<int> InactiveNinjas {
        get {
            inactiveNinjas.Clear();
            inactiveNinjas.AddRange(containerIDs0);
            inactiveNinjas.AddRange(containerIDs1);
            return inactiveNinjas;
        }
    }
    public int WheelCount { get { return wheelIDs.Count; } }
    public int FirstContainerNinjasCount { get { return containerIDs0.Count; } }
    public int SecondContainerNinjasCount { get { return containerIDs1.Count; } }
    public bool AreAllNinjasInGroup { get { return containerIDs0.Count == 0 && containerIDs1.Count == 0; } }

    #endregion

    [ShowOnly, SerializeField] 
    private List<int> freeWheelIDs = new List<int>(3);
    [ShowOnly, SerializeField] 
    private List<int> wheelIDs = new List<int>(3);
    [ShowOnly, SerializeField] 
    private List<int> registeredIDs = new List<int>(3);
    [ShowOnly, SerializeField]
    private List<int> containerIDs0 = new List<int>(3);
    [ShowOnly, SerializeField]
    private List<int> containerIDs1 = new List<int>(3);
    [ShowOnly, SerializeField]
    private List<int> inactiveNinjas = new List<int>(3);
    /* Calls that are above are calls that handles the full group heads. So these are the ones that is used when the user want to affect the head and the wheel*/
    public GameObject currentHead;
    public bool isRearranging;
    public float doubleClickTime;
    public float disableActionButtonTime;
    public int currentId;
    public List<GameObject> allHeads;
    public bool useBackgrounds;
    public bool useBackgroundWhenAiming;

    private int doubleClickId;
    private bool canDoubleClick;
    private IEnumerator doubleClickRoutine;
    private bool canActionButton;
    private bool isVisible;
    private List<DragHeadEnableAreaUI> enableAreas = new List<DragHeadEnableAreaUI>(3);

    #region userActions
    /// <summary>
    /// The wheel is kept sorted by ID on registration, so the lowest registered ID becomes the
    /// current head.
    /// </summary>
    public void RegisterMinion(int id) {
        isVisible = true;
        if (freeWheelIDs.Contains(id)) {
            wheelIDs.Add(id);
            wheelIDs.Sort();
            registeredIDs.Add(id);
            GetHeadWithID(id).GetComponent<IHideable>().Show();
            GetHeadWithID(id).GetComponent<IHideable>().Show();
            AssignIlluminations();
        }
        else {
            Debug.LogError("Too many minions, wheel can not handle it");
        }
    }

    public void Register(GameObject dragableObject) {
        //We do NOT want to register the ID as used in this step, because this method is called to register the free ids that exists on
        //every prefab instance of this class, regardless of whether it will be used by the root, or if it will be a dummy instance.

        freeWheelIDs.Add(dragableObject.GetComponent<IIdentificableUI>().ID);
        freeWheelIDs.Sort();
    }

    /// <summary>
    /// Ignored while another drag or regroup runs or the action button is held; the position
    /// doubles as the head ID.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData, int position) {
        if (IsOperating) {
            return;
        }
        if (InputEventManager.Instance.isClickingActionButton) {
            return;
        }
        if (!wheelIDs.Contains(position)) {
            //Only the three first ones are interractable.
            return;
        }
        currentHead = GetHeadWithID(position);
        if (currentHead) {
            UIAudioManager.Instance.PlayHeadButton(currentHead.GetComponent<IIdentificableUI>().ID);
            // First tap starts a drag and opens the double-tap window; a matching second tap skips
            // the drag.
            if (!CanIDoubleClick(position)) {
                AllowDoubleClick(position);
                currentHead.GetComponent<IDragableUI>().Initialize(eventData);
                currentHead.GetComponent<IDragableUI>().StartDrag();
                return;
            }
            DoubleClick();
            return;
        }
    }

    public void OnDrag(PointerEventData eventData, int position) {
    }

    public void OnEndDrag(PointerEventData eventData, int position) {
        if (currentHead == null) {
            return;
        }
        //After an action button press we want to let the method know that it is ok to allow the click.
        StartCoroutine(AllowActionButtonAfterSeconds());

        int audioIndex = 0;	//Here to show that there are different sounds /w BACKEND
        UIAudioManager.Instance.PlayHeadButtonUp(audioIndex);

        // Moves the dragged head to index 0, making it current. Its wheel index is looked up by
        // ID, since the tapped ID is not its position.
        int toSwapWith = -1;
        for (int i = 0; i < wheelIDs.Count; i++) {
            if (currentHead.GetComponent<IIdentificableUI>().ID == wheelIDs[i]) {
                toSwapWith = i;
                break;
            }
        }
        wheelIDs.Swap(0, toSwapWith);
        ReOrderWheel();
        currentHead.GetComponent<IDragableUI>().StopDrag();
        currentHead = null;
        isRearranging = false;
    }

    public void ReleaseCurrentFromWheel() {
        //After an action button press we want to let the method know that it is ok to allow the click.
        StartCoroutine(AllowActionButtonAfterSeconds());
        // The timer starts even when nothing is released, so the action button is re-enabled
        // either way.
        if (currentHead == null || wheelIDs.Count == 1) {
            return;
        }
        UIAudioManager.Instance.PlayHeadButtonUp(currentId);
        ReleaseFromWheelWithID(currentHead.GetComponent<IIdentificableUI>().ID);
        currentHead = null;
    }

    public void ReleaseFromWheelWithID(int id) {
        // The last wheel head can never be released, so the wheel never goes empty through these
        // calls.
        if (wheelIDs.Count == 1) {
            return;
        }
        if (!wheelIDs.Contains(id)) {
            return;
        }
        UIAudioManager.Instance.PlayHeadButtonUp(id);
        isRearranging = true;
        ExitWheel(GetHeadWithID(id).GetComponent<IIdentificableUI>().ID);
        isRearranging = false;
    }

    public void ReleaseOthersFromWheel(int id) {
        if (wheelIDs.Count == 1) {
            return;
        }
        if (!wheelIDs.Contains(id)) {
            return;
        }
        UIAudioManager.Instance.PlayHeadButtonUp(id);
        isRearranging = true;
        ExitWheelGroup(GetOthersInWheel(id));
        isRearranging = false;
    }

    public void SeparateContainersExternal() {
        SeparateContainers();
        ReOrderWheel();
        isRearranging = false;
    }

    public void UseContainer(int containerID) {
        if (IsDragging) {
            return;
        }
        if (containerID == 0 && !containerIDs0.IsEmpty()) {
            SwitchMinions(ref containerIDs0, 0);
            UIAudioManager.Instance.PlaySelectContainer();
        }
        else if (containerID == 1 && !containerIDs1.IsEmpty()) {
            SwitchMinions(ref containerIDs1, 1);
            UIAudioManager.Instance.PlaySelectContainer();
        }
        isRearranging = false;
    }

    public void JoinWheel(int requestID) {
        if (IsDragging) {
            return;
        }
        int id;
        // Heads already in the wheel are ignored, which also avoids the pickup sound.
        for (int i = 0; i < wheelIDs.Count; i++) {
            id = wheelIDs[i];
            if (id == requestID) {
                return;
            }
        }

        WorldAudioManager.Instance.PlayPickupNinja();
        // Asking for any head in a container brings the whole container back, not only that head.
        for (int i = 0; i < containerIDs0.Count; i++) {
            id = containerIDs0[i];
            if (id == requestID) {
                AttachMinions(ref containerIDs0, 0);
                AssignIlluminations();
                return;
            }
        }
        for (int i = 0; i < containerIDs1.Count; i++) {
            id = containerIDs1[i];
            if (id == requestID) {
                AttachMinions(ref containerIDs1, 1);
                AssignIlluminations();
                return;
            }
        }
    }

    public bool HasContainerNinja(int containerID, int ninjaID) {
        if (containerID == 0) {
            return containerIDs0.Contains(ninjaID);
        }
        if (containerID == 1) {
            return containerIDs1.Contains(ninjaID);
        }
        Debug.LogError("No container with id " + containerID + " exists");
        return false;
    }

    /* Order is very specific here */
    public void Reset() {
        AssignSpawnOrder();
        ReOrderWheel();
        isRearranging = false;
    }

    public void SetWheelHeadsScale(bool visibleScale) {
        GameObject go = null;
        // Starts at 1 so the current head keeps its scale.
        for (int i = 1; i < wheelIDs.Count; i++) {
            go = GetHeadWithID(wheelIDs[i]);
            ISimpleScalableUI sizeUI = go.GetComponent<ISimpleScalableUI>();
            if (visibleScale) {
                sizeUI.ScaleUp();
                AssignIlluminations();
            }
            else {
                sizeUI.ScaleDown();
                if (!useBackgroundWhenAiming) {
                    // Backgrounds are hidden by ID 0, 1 and 2, the same IDs Decommission uses for
                    // the heads.
                    Singleton<BackgroundManager>.Instance.Hide(0);
                    Singleton<BackgroundManager>.Instance.Hide(1);
                    Singleton<BackgroundManager>.Instance.Hide(2);
                }
            }
        }
    }

    public void Show() {
        isVisible = true;
        AssignIlluminations();
    }


    public void Hide() {
        isVisible = false;
        AssignIlluminations();
    }

    public void RotateCurrentHeadAroundWheel(PointerEventData eventData) {
        GetHeadWithID(wheelIDs[0]).GetComponent<IWheelUI>().RotateAroundWheel(eventData);
    }

    public void ReturnCurrentHeadToBasePosition() {
        GetHeadWithID(wheelIDs[0]).GetComponent<IWheelUI>().AttachToWheel();
    }

    public void HideHeadAndDisableFirstContainer(int id) {
        GetHeadWithID(id).GetComponent<IOverrideableHideable>().OverrideVisibility(false);
        Singleton<ContainerManager>.Instance.SetInterractable(0, false);
    }

    public void ShowHeadAndEnableFirstContainer(int id) {
        GetHeadWithID(id).GetComponent<IOverrideableHideable>().DisableOverride();
        Singleton<ContainerManager>.Instance.SetInterractable(0, true);
    }

    public void EnableHalo(int id, bool blink) {
        if (blink) {
            GetHeadWithID(id).GetComponent<LogicHeadUI2>().haloUI.Blink();
        }
        else {
            GetHeadWithID(id).GetComponent<LogicHeadUI2>().haloUI.Show();
        }
    }

    /// <summary>
    /// Returns heads with IDs 0 to 2 to the wheel before hiding them, then drops all grouping
    /// state; freeWheelIDs is kept so heads can register again.
    /// </summary>
    public void Decommission() {
        GetHeadWithID(0).GetComponent<IWheelUI>().AttachToWheel();
        GetHeadWithID(1).GetComponent<IWheelUI>().AttachToWheel();
        GetHeadWithID(2).GetComponent<IWheelUI>().AttachToWheel();
        ForceHideAll();
        wheelIDs.Clear();
        registeredIDs.Clear();
        containerIDs0.Clear();
        containerIDs1.Clear();
        inactiveNinjas.Clear();
    }
    #endregion 
}
