/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class LookAtParent : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
