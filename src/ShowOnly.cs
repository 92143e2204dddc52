using UnityEngine;

/// <summary>
/// Usage as propertydrawer (not editable in inspector) sample use :
/// [ShowOnly] public float Production;
/// </summary>
public class ShowOnly : PropertyAttribute
{

}
