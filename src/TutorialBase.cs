using UnityEngine;

/// <summary>
/// The level's tutorial, held back while the ninjas are in a spawn (the level's spawn tube, or a
/// ninja's own vat or fall): the scene starts it disabled, and the level's start or the individual
/// spawn enables it once they are out, which activates the tutorial's objects; disabling it puts
/// them away again.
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
