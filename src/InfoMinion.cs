/*
 * Caches its transform and registers with MinionManager in Awake, exposing that transform as Tf
 * alongside an inspector-set id.
 */
using UnityEngine;

[SelectionBase]
public class InfoMinion : MonoBehaviour
{
    private Transform tf;
    public int id;



    public Transform Tf { get { return tf; } }





    private void Awake()
    {
        tf = transform;
        MinionManager.Instance.RegisterInfoMinion(this);
    }
}
