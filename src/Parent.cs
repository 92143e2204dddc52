/*
 * Holds a single string, parentGameObject, that is set in the Inspector.
 */
using UnityEngine;

public class Parent : MonoBehaviour {
  public string parentGameObject;
}
