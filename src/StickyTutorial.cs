using UnityEngine;

/// <summary>
/// A tutorial that stays at hand once seen: the first activation takes a dock slot in the
/// TutorialManager, and each activation (or a press on its dock) runs the tutorial behaviour again.
/// </summary>
public class StickyTutorial : MonoBehaviour, IStickyTutorial
{
	/// <summary>
	/// The tutorial run on each activation, restarted so its OnEnable starts it from the beginning.
	/// </summary>
	public MonoBehaviour tutorial;

	/// <summary>
	/// Icon put on the dock slot this tutorial takes.
	/// </summary>
	public Sprite dockSprite;

	private int id = -1;

	public int ID
	{
		get { return id; }
	}

	private void OnEnable()
	{
		Activate();
	}

	#region IStickyTutorial implementation

	public void Activate()
	{
		if (id < 0)
			id = Singleton<TutorialManager>.Instance.AddStickyTutorial(this);

		Show();
	}

	#endregion

	/// <summary>
	/// Restarts the tutorial behaviour.
	/// </summary>
	public void Show()
	{
		if (tutorial == null)
			return;

		tutorial.enabled = false;
		tutorial.enabled = true;
	}
}
