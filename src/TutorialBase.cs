using UnityEngine;

/// <summary>
/// The level's tutorial, held back while a ninja waits in its individual spawn (a vat or a fall):
/// the scene starts it disabled and the spawn enables it once the ninja is out, which activates the
/// tutorial's objects; disabling it puts them away again.
/// </summary>
public class TutorialBase : Singleton<TutorialBase>
{
	public GameObject[] tutorialObjects;

	private void Awake()
	{
		CacheSingleton(this);
	}

	private void OnEnable()
	{
		SetTutorialObjectsActive(true);
	}

	private void OnDisable()
	{
		SetTutorialObjectsActive(false);
	}

	private void SetTutorialObjectsActive(bool active)
	{
		for (int i = 0; i < tutorialObjects.Length; i++)
		{
			tutorialObjects[i].SetActive(active);
		}
	}
}
