/*
 * While enabled, each frame moves the main camera. An orthographic camera shrinks its size, and a
 * perspective camera changes distance or height according to zoomAction, aimed at targetToLookAt.
 * Enable stores the action and target and switches the component on.
 */
using UnityEngine;

public class ZoomIn : Singleton<ZoomIn> 
{
	 [ShowOnly]
	 [SerializeField]
	 private ZoomAction zoomAction;
	 private Transform targetToLookAt = null;

	public float orthographicSpeed = 0.2f;	
	public float perspectiveZoomSpeed = 7;
	public float heightSpeed = 10;

	#region Implementation
	void Awake() 
	{	
		Singleton<ZoomIn>.CacheSingleton(this);	
	}
	void OnEnable()
	{
	}
	#endregion

	void Update()
	{
		// The next orthographic size, shrinking by orthographicSpeed per second, e.g. size 5 at
		// 0.2 per second is 4.8 after one second.
		float orthoSize = Singleton<MainCamera>.Instance.Size - this.orthographicSpeed * Time.deltaTime;

		if(Singleton<MainCamera>.Instance.Cam)
		{
			if(Singleton<MainCamera>.Instance.Cam.orthographic)
			{				
				// Orthographic cameras ignore zoomAction and always shrink.
				Singleton<MainCamera>.Instance.SetMasterOrthoSize(orthoSize,false);
			}
			else
			{
				// No case handles NA, so any other value leaves the camera unchanged.
				switch(zoomAction)
				{
					case ZoomAction.DecreaseDistance:
						Singleton<MainCamera>.Instance.IncrementDistanceHeight(-perspectiveZoomSpeed*Time.deltaTime, 0, false,targetToLookAt);
						break;
					
					case ZoomAction.IncreaseDistance:
						Singleton<MainCamera>.Instance.IncrementDistanceHeight(perspectiveZoomSpeed*Time.deltaTime, 0, false,targetToLookAt);
						break;
					
					case ZoomAction.DecreaseHeight:
						Singleton<MainCamera>.Instance.IncrementDistanceHeight(0, -heightSpeed*Time.deltaTime, false,targetToLookAt);
						break;
					
					case ZoomAction.IncreseHeight:
						Singleton<MainCamera>.Instance.IncrementDistanceHeight(0, heightSpeed*Time.deltaTime, false,targetToLookAt);
						break;
					
					case ZoomAction.ZoomIn:
						// Both distance and height drop at perspectiveZoomSpeed. For example, 7
						// per second at 60 frames per second is about 0.117 each frame.
						Singleton<MainCamera>.Instance.IncrementDistanceHeight(-perspectiveZoomSpeed*Time.deltaTime,-perspectiveZoomSpeed*Time.deltaTime, false,targetToLookAt);
						break;
				}
			}
		}
	}
	
	public void Enable(ZoomAction zoomAction, Transform targetToLookAt)
	{
		// An NA request returns without touching enabled, so a running zoom keeps its previous
		// action and target.
		if(zoomAction == ZoomAction.NA)
		{			
			return;
		}
		
		this.zoomAction = zoomAction;
		this.targetToLookAt = targetToLookAt;
		enabled= true;
	}
}
