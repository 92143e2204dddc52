/*
 * On click, if the button is interactable, plays the level sound and has MenuManager load the
 * highest unlocked level reported by DataManager. Clicks on a disabled button do nothing.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class LoadCurrentLevelButton : MonoBehaviour, IPointerClickHandler
{
    public Button button;


    private void Awake()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (button.interactable)
        {
            Singleton<UIAudioManager>.Instance.PlayLevelButton();
            Singleton<MenuManager>.Instance.LoadLevel(Singleton<DataManager>.Instance.GetMaximumUnlockedLevel());
        }
        else
        {
        }
    }
}
