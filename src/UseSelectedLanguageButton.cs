/*
 * On pointer down, fires the LanguageOkay trigger on the assigned animator and plays the interface
 * select sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class UseSelectedLanguageButton : MonoBehaviour, IPointerDownHandler
{
	public Animator animator;


	public void OnPointerDown(PointerEventData eventData)
	{
		animator.SetTrigger(AnimatorHash.LanguageOkay);
		Singleton<UIAudioManager>.Instance.PlayUserInterfaceSelect();
	}
}
