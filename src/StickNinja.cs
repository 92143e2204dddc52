/*
 * Sticks this object to another transform. StickToObject sets the target and enables the
 * component, which freezes the mover, starts a 1.4285 cooldown and copies the target's position
 * each frame until StopSticking disables it.
 */
using UnityEngine;

public class StickNinja : MonoBehaviour, IStick {
	
	#region Component references
	
	private Transform tf;
	
	#endregion
	
	#region Private fields
	
	private Transform stickObject;
	
	#endregion
	
	#region Interitance components
	
	private IMover iMover;
	private ICoolDown iCoolDown;
	
	#endregion
	
	#region Main methods
	
	private void Awake()
	{
		tf = transform;
		iMover = GetComponent<IMover>();
		iCoolDown = GetComponent<ICoolDown>();
	}

	private void OnEnable()
	{
		iMover.Frozen = true;
		iCoolDown.CoolDownTime = 1.4285f;
		iCoolDown.Enabled = true;
	}
	
	private void Update()
	{
		tf.position = stickObject.position;
	}

	/// <summary>
	/// Stops the cooldown and unfreezes the mover. It also forgets the target, so the next stick
	/// must come through StickToObject.
	/// </summary>
	private void OnDisable()
	{
		iCoolDown.Enabled = false;
		iMover.Frozen = false;
		stickObject = null;
	}
	
	#endregion
	#region IStick implementation
	
	public void StickToObject(Transform obj)
	{
		stickObject = obj;
		enabled = true;
	}
	
	public void StopSticking()
	{
		enabled = false;
	}
	
	#endregion
}
