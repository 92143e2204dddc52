/*
 * Starts the input tutorial prompt from a trigger volume: enabling this component turns on
 * InputTutorialManager, and disabling it switches off its own collider, so its trigger callbacks
 * stop firing.
 */
using UnityEngine;

public class InputTutorial : MonoBehaviour
{
    private Collider baseCollider;

    public bool showOnlyOnce;

    private void Awake()
    {
        this.baseCollider = GetComponent<Collider>();
    }

    private void OnEnable()
    {
        InputTutorialManager.Instance.enabled = true;
    }

    private void OnDisable()
    {
        this.baseCollider.enabled = false;
    }

    private void OnTriggerEnter()
    {
        this.enabled = true;
    }

    private void OnTriggerExit()
    {
        if (showOnlyOnce)
        {
            this.enabled = false;
        }
    }
}
