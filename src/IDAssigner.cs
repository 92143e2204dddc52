/*
 * MonoBehaviour whose Start and Update bodies are both empty.
 */
using UnityEngine;

public class IDAssigner: MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
