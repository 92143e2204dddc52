/*
 * Loads its inspector-set level through MenuManager with the level sound as soon as the pointer
 * goes down, without waiting for release. It does nothing while the button is not interactable.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class LoadLevelButton : MonoBehaviour, IPointerDownHandler
{
    public int level;
    public Button button;


    private void Awake()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (button.interactable)
        {
            Singleton<UIAudioManager>.Instance.PlayLevelButton();
            Singleton<MenuManager>.Instance.LoadLevel(level);
        }
        else
        {
        }
    }
}
