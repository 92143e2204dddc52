/*
 * Moves the menu between panels laid out on a row and column grid. Panel mode slides this
 * RectTransform and Camera mode moves menuCamera. SelectPanel starts a coroutine that waits
 * initialDelay and records the start position. It then optionally leaves only the old and new
 * panels active, and, if a panel at that row and column exists, sets the target and enables the
 * component. LateUpdate then steps toward the target each frame in unscaled time, either by
 * SmoothDamp or by an eased lerp lasting switchTime. The component disables itself on arrival, so
 * it only runs during a transition.
 */
using UnityEngine;
using System.Collections;

public class PanelManager : Singleton<PanelManager>
{
    public float initialDelay = 0.2f;
    public MenuMoveType menuMoveType;
    public Camera menuCamera;
    public bool deactivateCulledPanels;
    public bool useSmoothDamp;
    public float switchTime;
    public InterpolationType interpolationType;

    private PanelMenu[] panels;
    private RectTransform rectTransform;
    /// <summary>
    /// Stays true for the whole delay, so SelectPanel calls made during it are dropped rather than
    /// queued.
    /// </summary>
    private bool isWaitingForPanel;

    private Vector2 startPosition;
    private Vector2 targetPosition;
    /// <summary>
    /// Holds SmoothDamp's velocity between frames. OnEnable zeroes it, so a transition started from
    /// rest begins without leftover motion.
    /// </summary>
    private Vector2 velocity;
    private float lerpVal;
    /// <summary>
    /// Gives lerp progress per second as 1 / switchTime; a switchTime of 0.25 gives 4, so lerpVal
    /// reaches 1 after a quarter second.
    /// </summary>
    private float speed;

    private int currentColumn;
    private int currentRow;


    public int CurrentColumn
    {
        get { return currentColumn; }
    }

    public int CurrentRow
    {
        get { return currentRow; }
    }

    private void Awake()
    {
        CacheSingleton(this);
        rectTransform = GetComponent<RectTransform>();
    }

    private void Start()
    {
        // GetComponentsInChildren without includeInactive skips inactive objects, so panels that
        // are inactive at Start never take part.
        panels = GetComponentsInChildren<PanelMenu>();
    }

    private void OnEnable()
    {
        velocity = Vector2.zero;
        lerpVal = 0f;
    }

    private void LateUpdate()
    {
        switch (menuMoveType)
        {
            case MenuMoveType.Panel:
            MovePanel();
            break;

            case MenuMoveType.Camera:
            MoveCamera();
            break;
        }
    }

    private void OnDisable()
    {
    }

    private void AssignPanelState(int newColumn, int newRow, int oldColumn, int oldRow)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            // Keeps both the departing and the arriving panel active so each stays visible during
            // the slide; every other panel is deactivated.
            if ((panels[i].Row == newRow && panels[i].Column == newColumn) ||
                (panels[i].Row == oldRow && panels[i].Column == oldColumn))
            {
                if (!panels[i].gameObject.activeSelf)
                {
                    panels[i].gameObject.SetActive(true);
                }
            }
            else
            {
                if (panels[i].gameObject.activeSelf)
                {
                    panels[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void MovePanel()
    {
        if (useSmoothDamp)
        {
            rectTransform.anchoredPosition = Vector2.SmoothDamp(rectTransform.anchoredPosition,
                targetPosition, ref velocity, switchTime, Mathf.Infinity, Time.unscaledDeltaTime);

            // Arrival means Mathm.Approx accepts the position within 0.1 of the target. Disabling
            // then stops LateUpdate until the next selection.
            if (Mathm.Approx(rectTransform.anchoredPosition, targetPosition, 0.1f))
            {
                enabled = false;
            }
        }
        else
        {
            // At 60 fps with speed 4, lerpVal grows by about 0.067 a frame and reaches 1 after
            // about 15 frames.
            lerpVal += Time.unscaledDeltaTime * speed;
            float t = Mathm.Interpolate(0f, 1f, lerpVal, interpolationType);
            rectTransform.anchoredPosition = Vector2.LerpUnclamped(startPosition,
                targetPosition, t);

            if (lerpVal >= 1f)
            {
                enabled = false;
            }
        }
    }

    private void MoveCamera()
    {
        if (useSmoothDamp)
        {
            menuCamera.transform.position = Vector2.SmoothDamp(
                menuCamera.transform.position,
                targetPosition, ref velocity, switchTime, Mathf.Infinity, Time.unscaledDeltaTime);

            if (Mathm.Approx(menuCamera.transform.position, (Vector3)targetPosition, 0.1f))
            {
                enabled = false;
            }
        }
        else
        {
            lerpVal += Time.unscaledDeltaTime * speed;
            float t = Mathm.Interpolate(0f, 1f, lerpVal, interpolationType);
            menuCamera.transform.position = Vector2.LerpUnclamped(
                startPosition, targetPosition, t);

            if (lerpVal >= 1f)
            {
                enabled = false;
            }
        }
    }

    private Vector2 GetPanelPosition(int row, int column)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i].Row == row && panels[i].Column == column)
            {
                if (menuMoveType == MenuMoveType.Camera)
                {
                    return panels[i].WorldPosition;
                }
                else
                {
                    return panels[i].BasePosition;
                }
            }
        }

        return Vector2.zero;
    }

    /// <summary>
    /// Sliding the container by the negative of a panel's anchored offset brings that panel to
    /// where the container's origin was. In Camera mode the camera moves straight to the panel's
    /// world position. Vector2.zero is returned when no panel matches.
    /// </summary>
    private Vector2 GetInvertedPanelPosition(int row, int column)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i].Row == row && panels[i].Column == column)
            {
                if (menuMoveType == MenuMoveType.Camera)
                {
                    return panels[i].WorldPosition;
                }
                else
                {
                    return panels[i].InvertedBasePosition;
                }
            }
        }

        return Vector2.zero;
    }

    private IEnumerator SelectPanelWithDelay(float delay, int row, int column)
    {
        isWaitingForPanel = true;

        yield return Yielders.GetRealTime(delay);

        // Start values are captured after the delay, so a new transition begins from wherever the
        // previous one left the menu.
        lerpVal = 0f;
        speed = 1f / switchTime;

        if (menuMoveType == MenuMoveType.Camera)
        {
            startPosition = menuCamera.transform.position;
        }
        else
        {
            startPosition = rectTransform.anchoredPosition;
        }

        if (deactivateCulledPanels)
        {
            // AssignPanelState takes column before row, so the arguments are in that order here.
            AssignPanelState(column, row, currentColumn, currentRow);
        }

        bool panelFound = false;

        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i].Row == row && panels[i].Column == column)
            {
                panelFound = true;
                break;
            }
        }

        // For a row and column with no panel, the target and current cell stay unchanged and
        // nothing moves, though panel activation above has already been applied.
        if (panelFound)
        {
            targetPosition = GetInvertedPanelPosition(row, column);
            currentColumn = column;
            currentRow = row;
            // If the component is already enabled mid-move, OnEnable does not run again, so
            // SmoothDamp keeps its current velocity into the new target.
            enabled = true;
        }

        isWaitingForPanel = false;
    }

    public void SelectPanel(int row, int column)
    {
        if (!isWaitingForPanel)
        {
            StartCoroutine(SelectPanelWithDelay(initialDelay, row, column));
        }
    }
}
