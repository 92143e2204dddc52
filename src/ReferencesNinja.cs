using UnityEngine;

/// <summary>
/// Exposes the animator, and the IDetectable and IStun found on this object or its children, to
/// other components.
/// </summary>
public class ReferencesNinja : MonoBehaviour, IAnimatorReference, IDetectableReference, IStunReference
{
	public Animator animator;
	IDetectable iDetectable;
	IStun iStun;

	public Animator AnimatorRef{ get { return animator; } }
	public IDetectable IDetectableRef{ get { return iDetectable; } }
	public IStun IStun{ get { return iStun; } }

	void Awake ()
	{
		iDetectable = GetComponentInChildren <IDetectable> ();
		iStun = GetComponentInChildren <IStun> ();
	}
}
