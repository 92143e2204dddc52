using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the sticky tutorials in the order they were first activated. Each one gets the next dock
/// slot, so its id is both its index here and its dock's index; a press on the dock shows it again.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
	private List<StickyTutorial> stickyTutorials = new List<StickyTutorial>();

	/// <summary>
	/// How many sticky tutorials hold a dock slot so far.
	/// </summary>
	public int StickyTutorialCount
	{
		get { return stickyTutorials.Count; }
	}

	private void Awake()
	{
		CacheSingleton(this);
	}

	/// <summary>
	/// Gives the tutorial the next dock slot, puts its sprite there and shows the docks in use.
	/// Returns the slot, which is the id the dock passes back to ShowTutorial.
	/// </summary>
	public int AddStickyTutorial(StickyTutorial stickyTutorial)
	{
		stickyTutorials.Add(stickyTutorial);
		int id = stickyTutorials.Count - 1;

		if (Singleton<DockManager>.Exists)
		{
			Singleton<DockManager>.Instance.SetSprite(id, stickyTutorial.dockSprite);
			Singleton<DockManager>.Instance.SetDockState(true);
			Singleton<DockManager>.Instance.Highlight(id);
		}
		return id;
	}

	/// <summary>
	/// Runs the sticky tutorial of that dock slot again; ids without a tutorial do nothing.
	/// </summary>
	public void ShowTutorial(int id)
	{
		if (id < 0 || id >= stickyTutorials.Count)
			return;

		stickyTutorials[id].Show();
	}
}
