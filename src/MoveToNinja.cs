using UnityEngine;

/// <summary>
/// A temporary mode that glides to the current minion, then hands over to follow mode.
/// </summary>
public class MoveToNinja : Singleton<MoveToNinja>
{
	public RetractCameraSettings fadeSettings = null;
		
	void Awake()
	{
		Singleton<MoveToNinja>.CacheSingleton(this);
	}
	
	void OnEnable()
	{
		// Starts the glide as soon as the component is enabled. MasterCamera.MoveToNinja triggers
		// this by setting enabled to true.
		fadeSettings.CopyPropertiesFrom(LevelSettings.Instance.playerSettings);
		MasterCamera.Instance.MoveToPosition(MinionManager.Instance.currentMinion.transform, fadeSettings);
	}
	
	void Update()
	{
		//Just disabled when we die
		if(!GameplayManager.Instance.IsPlaying)
		{
			enabled = false;
			return;
		}
		
		if(MasterCamera.Instance.IsCameraAtPosition)
		{
			// FollowNinja disables this component too, so the next line only repeats that.
			MasterCamera.Instance.FollowNinja();
			enabled = false;
		}
	}
	
	//Entering disabling state basically means show level complete or dead
	void OnDisable()
	{

	}
}
