/*
 * Claims a SparkEffect from the shared effects pool in Awake. When OnPathComplete receives a
 * pathfinding result, it passes the path's points to that effect and enables the effect.
 */
using UnityEngine;

public class VisualPathGuard : MonoBehaviour, INavMeshPath, IDebugable
{
	public bool IsDebugable {
		get {
			return isDebugable;
		}
	}

	public string Identifier {
		get {
			return "Visual Path Guard";
		}
	}

	private Transform tf;
	private IDebug iDebug;
	private SparkEffect sparkEffect;
	private Seeker seeker;
	public bool isDebugable;

	private void Awake ()
	{
		tf = transform;
		sparkEffect = Singleton<EffectsPool>.Instance.Claim<SparkEffect> ();
		seeker = GetComponent<Seeker> ();
		iDebug = GetComponent<IDebug> ();
	}

	private void OnEnable ()
	{

	}

	private void OnDisable ()
	{

	}

	private void OnPathComplete (Pathfinding.Path p)
	{
		// An errored path is logged only; its vectorPath is still passed to the effect.
		if (p.error) {
			iDebug.Log (this, "Ouch, the path returned an error\nError:" + p.errorLog);
		}
		sparkEffect.SetVectorPath (p.vectorPath);
		sparkEffect.enabled = true;
	}

	public void SetDestination (Vector3 destination)
	{

	}

	public void SetPath (UnityEngine.AI.NavMeshPath path)
	{

	}

	public void ResetPath ()
	{

	}
}
