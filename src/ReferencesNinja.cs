using UnityEngine;

/// <summary>
/// Exposes the animator and the IDetectable found on this object or its children to other
/// components.
/// </summary>
public class ReferencesNinja : MonoBehaviour, IAnimatorReference, IDetectableReference
{
	public Animator animator;
	IDetectable iDetectable;

	public Animator AnimatorRef{ get { return animator; } }
	public IDetectable IDetectableRef{ get { return iDetectable; } }

	void Awake ()
	{
		iDetectable = GetComponentInChildren <IDetectable> ();
	}
}
