/*
 * Grows a line along a pathfinding Path at enableSpeed and opens a door once the drawn line
 * reaches the last waypoint. SetPath stores the path and its length, resets the waypoint index,
 * sets the trail time and enables the component. Each Update calls ShowLineRenderer, which turns
 * distance travelled into waypoint indices and appends vertices through AddPosition, flattened to
 * floorOffset height. When the last waypoint is reached, Update stops drawing and calls
 * DoorManager.Open with this object's IIdentificable ID. HideLineRenderer lowers the vertex
 * counter at disableSpeed and disables the component when the counter reaches zero.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class SparkAgentLEGACY: BaseBehaviour, INavGridSlave, IEnableDisable
{
    private TrailRenderer trailRenderer;
    private LineRenderer lineRenderer;

    private Path navGridPath;
    public Path NavGridPath { get { return navGridPath; } }
    private float pathLength;
    private int currentWaypointId;
    private int maxWaypointId;
    
    private Vector3 direction;
    private Vector3 waypoint;

    public float enableSpeed;
    public float disableSpeed;
    public float trailLength;
    private float traveledDistance;
    private float normalizedTraveledDistance;

    private int vertexCount;
    private int maxVertexCount;
    public float floorOffset;
    private bool isCompleting;

    private bool hasOpened;

    private List<Vector3> positions = new List<Vector3>();

	// Use this for initialization
	void Awake ()
	{
	    trailRenderer = GetComponentInChildren<TrailRenderer>();
        lineRenderer = GetComponentInChildren<LineRenderer>();
	}

    void OnEnable()
    {
        traveledDistance = 0.0f;
        vertexCount = 0;
        lineRenderer.SetVertexCount(vertexCount);
        // Reset on enable, so each new run may open the door again.
        hasOpened = false;

        positions.Clear();
        lineRenderer.enabled = true;  
    }

    void Update()
    {
        if (NavGridPath == null)
            return;

        //마지막 Waypoint에 도달
        if (currentWaypointId >= maxWaypointId)
        {
            // hasOpened guards the single door Open call per run.
            if (!hasOpened)
            {
                Singleton<DoorManager>.Instance.Open(GetComponent<IIdentificable>().ID);
                hasOpened = true;
            }   
     
            return;
        }

        ShowLineRenderer();
    }

    void OnDisable()
    {
        lineRenderer.enabled = false;
    }

    void ShowLineRenderer()
    {
        if (vertexCount == 0)
        {
            // Seeds an empty line with the current waypoint before any interpolation.
            AddPosition(NavGridPath.vectorPath[currentWaypointId]);
        }

        var speed = enableSpeed * Time.deltaTime;
        traveledDistance += speed;

        traveledDistance = Mathf.Clamp(traveledDistance, 0.0f, pathLength);

        //그려져야할 만큼의 거리 (정규화됨)
        normalizedTraveledDistance = traveledDistance / pathLength;

        //normalizedTraveledDistance에 대해 currentWaypointId의 보정값
        int traceWaypointId = (int)Mathf.Lerp(0, NavGridPath.vectorPath.Count - 1, normalizedTraveledDistance);

        //보정값과 웨이포인트 차이
        int differWaypointId = traceWaypointId - currentWaypointId;

        //두 Waypoint사이의 보간
        float lerp = Mathf.Lerp(0, NavGridPath.vectorPath.Count - 1, normalizedTraveledDistance) % 1.0f;

        //아직 목표 waypoint에 도달하지 않음
        if (differWaypointId >= 1)
        {
            // The lerp gives a fractional index whose integer part is the waypoint reached: with 9
            // waypoints and a normalized distance of 0.3 it is 2.4. Each skipped waypoint is added
            // before the interpolated tip, so corners stay in the line.
            for (int i = 0; i < differWaypointId; i++)
            {
                currentWaypointId++;
                AddPosition(NavGridPath.vectorPath[currentWaypointId]);
            }

            //보정
            if (currentWaypointId >= maxWaypointId)
                return;

            // The return above covers the last waypoint, which has no next waypoint to interpolate
            // toward.
            var posLerp = Vector3.Lerp(
                NavGridPath.vectorPath[currentWaypointId],
                NavGridPath.vectorPath[currentWaypointId + 1],
                lerp);

            AddPosition(posLerp);
        }
        //위로 끌어올려준 값이 웨이포인트의 차이보다 적음
        else
        {
            // Update only gets here while currentWaypointId is below maxWaypointId, so index + 1
            // exists.
            var posLerp = Vector3.Lerp(
                NavGridPath.vectorPath[currentWaypointId],
                NavGridPath.vectorPath[currentWaypointId + 1],
                lerp);

            AddPosition(posLerp);
        }
    }

    void HideLineRenderer()
    {
        var speed = disableSpeed * Time.deltaTime;
        traveledDistance -= speed;

        traveledDistance = Mathf.Clamp(traveledDistance, 0.0f, pathLength);

        //지워져야할 만큼의 거리
        normalizedTraveledDistance = traveledDistance / pathLength;

        // The number of vertices to keep; the loop removes vertexCount - steps of them, one at a
        // time.
        var steps = (int)Mathf.Lerp(0, maxVertexCount, normalizedTraveledDistance);

        for (int i = vertexCount - steps, j = 0; j < i; j++)
        {
            vertexCount--;

            if (vertexCount == 0)
            {
                enabled = false;
                return;
            }
        } 
    }

    void AddPosition(Vector3 position)
    {
        var yUpPosition = new Vector3(position.x, floorOffset, position.z);

        vertexCount++;
        // Remembered as the full length that the hide step scales against.
        maxVertexCount = vertexCount;
        lineRenderer.SetVertexCount(vertexCount);
        lineRenderer.SetPosition(vertexCount - 1, yUpPosition);
        positions.Add(yUpPosition);
    }

    public void SetPath(Path path, float pathLength)
    {
        this.navGridPath = path;
        this.pathLength = pathLength;
        currentWaypointId = 0;
        // The trail time set below equals trailLength / enableSpeed, the time the tip needs to
        // cover trailLength.
        maxWaypointId = path.vectorPath.Count - 1;

        //경로 길이에 비례한 trail 길이
        trailRenderer.time = (pathLength / enableSpeed) * (trailLength / pathLength);

        Enable();
    }

    public void Enable()
    {
        enabled = true;
    }

    public void Disable()
    {
        enabled = false;
    }
}
