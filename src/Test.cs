/*
 * Abstract MonoBehaviour base declaring one abstract method for subclasses to implement.
 */
using UnityEngine;

public abstract class Test : MonoBehaviour
{
	public abstract void SomeAbstractMethod() ;
}
