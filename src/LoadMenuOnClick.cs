/*
 * Returns to the menu when pressed by resetting TipManager and having GameplayManager load the
 * menu scene. With a delay of zero or more, a coroutine waits that many seconds first. With a
 * negative delay, the menu loads in the same frame.
 */
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine;

public class LoadMenuOnClick : MonoBehaviour, IPointerDownHandler
{
    public float delay = 0.13f;


    private IEnumerator LoadMenuAfterSeconds(float waitForSeconds)
    {
        yield return Yielders.GetRealTime(waitForSeconds);

        Singleton<TipManager>.Instance.Reset();
        Singleton<GameplayManager>.Instance.LoadLevel(ValueHash.menuString);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (delay >= 0f)
        {
            StartCoroutine(LoadMenuAfterSeconds(delay));
        }
        else
        {
            Singleton<TipManager>.Instance.Reset();
            Singleton<GameplayManager>.Instance.LoadLevel(ValueHash.menuString);
        }
    }

}
