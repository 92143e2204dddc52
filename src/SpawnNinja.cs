/*
 * Keeps this object's position on a followed transform every frame and copies its rotation once on
 * enable. SharpFollow sets that transform and enables the component, so it must be called before
 * the component is enabled.
 */
using UnityEngine;

public class SpawnNinja : MonoBehaviour, ISharpFollower {
	
	#region Component references
	
	private IGravity iGravity;
    private Transform tf;
	
	#endregion
	
	#region Private fields

    private Transform followObject;
	
	#endregion
	
	#region Main methods
	
	private void Awake()
	{
        tf = transform;
		iGravity = GetComponent<IGravity>();
	}

	private void OnEnable()
	{
        tf.rotation = followObject.rotation;
	}
	
	private void Update()
	{
        tf.position = followObject.position;
	}

	/// <summary>
	/// Levels out gravity, if present, when following stops.
	/// </summary>
	private void OnDisable()
	{
		if(iGravity != null)
		{
		    iGravity.LevelOut();
        }
	}
	
	#endregion
	
	public void SharpFollow(Transform obj)
	{
	    followObject = obj;
	    enabled = true;
	}
}
