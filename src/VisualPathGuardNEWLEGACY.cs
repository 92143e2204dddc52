/*
 * Draws a NavMesh path with a pooled Spurk effect that is switched on and off together with this
 * component.
 */
using UnityEngine;
using Pathfinding;
using System.Collections.Generic;

public class VisualPathGuardNEWLEGACY : MonoBehaviour, INavMeshPath
{
	private Spurk spurk;
    private Vector3[] corners;

	[SerializeField]
	[ShowOnly]
	private List<Vector3> cornersList = new List<Vector3>(4);

	private void Awake ()
	{
		spurk = Singleton<EffectsPool>.Instance.Claim<Spurk> ();
	}

	private void OnEnable ()
	{
		spurk.enabled = true;
	}

	private void Update ()
	{
	    
	}

	private void OnDisable ()
	{
		spurk.SafeDisable();
	}

    public void SetPath(UnityEngine.AI.NavMeshPath path)
    {
        // A null path leaves the previously drawn lines unchanged.
        if (path != null)
        {
            corners = path.corners;
            // The same list is cleared and refilled, so the effect keeps one list instance across
            // calls.
            cornersList.Clear();
            cornersList.AddRange(path.corners);
            spurk.VectorPath = cornersList;
            spurk.UpdateLines();
        }
    }

	public void ResetPath ()
	{

	}
}
