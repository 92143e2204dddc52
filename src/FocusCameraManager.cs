/*
 * Collects every FocusCamera once in Awake. CheckBoundsForNinja returns the first active one
 * containing the ninja's position, or dismisses all of them and returns null.
 */
using UnityEngine;

public class FocusCameraManager : Singleton<FocusCameraManager>
{
    private FocusCamera[] focusCamera;

    // Use this for initialization
    void Awake()
    {
        CacheSingleton(this);
        // The array is fixed here, so cameras created later are never checked.
        focusCamera = FindObjectsOfType<FocusCamera>();
    }

    public void DismissAll()
    {
        for (int i = 0; i < focusCamera.Length; i++)
        {
            focusCamera[i].Dismiss();
        }
    }

    public FocusCamera CheckBoundsForNinja(Transform ninja)
    {
        bool found = false;
        FocusCamera containingFocusCamera = null;
        for (int i = 0; i < focusCamera.Length; i++)
        {
            // Skips entries whose camera has since been destroyed.
            if (focusCamera[i] == null)
            {
                continue;
            }

            if (focusCamera[i].gameObject != null)
            {
                if (!focusCamera[i].gameObject.activeSelf)
                {
                    // Inactive cameras cannot claim the ninja.
                    continue;
                }
            }

            if (focusCamera[i].Contains(ninja.position))
            {
                found = true;
                containingFocusCamera = focusCamera[i];
                break;
            }
        }

        if (!found)
        {
            DismissAll();
        }

        return containingFocusCamera;
    }


}
