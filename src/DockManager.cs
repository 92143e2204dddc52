/*
 * Holds the dock sticky tutorial entries and shows, hides, highlights, resets or sets sprites on
 * them, matching entries either by their ID or by array position. GetDock returns the first entry
 * whose ID matches, or null when none does.
 */
using UnityEngine;

public class DockManager : Singleton<DockManager>
{
    public DockStickyTutorial[] dockStickyTutorial;

    private void Awake()
    {
        Singleton<DockManager>.CacheSingleton(this);
    }

    private void SetDockState(bool enabled, int id)
    {
        for (int i = 0; i < this.dockStickyTutorial.Length; i++)
        {
            if (this.dockStickyTutorial[i].ID == id)
            {
                if (enabled)
                {
                    this.dockStickyTutorial[i].Show();
                }
                else
                {
                    this.dockStickyTutorial[i].Hide();
                }
            }
        }
    }

    public DockStickyTutorial GetDock(int id)
    {
        for (int i = 0; i < this.dockStickyTutorial.Length; i++)
        {
            if (dockStickyTutorial[i].ID == id)
            {
                return dockStickyTutorial[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Works by position, not by ID, and takes its count from TutorialManager.StickyTutorialCount
    /// rather than from this array's length.
    /// </summary>
    public void SetDockState(bool enabled)
    {
        for (int i = 0; i < Singleton<TutorialManager>.Instance.StickyTutorialCount; i++)
        {
            if (enabled)
            {
                this.dockStickyTutorial[i].Show();
            }
            else
            {
                this.dockStickyTutorial[i].Hide();
            }
        }
    }

    public void Reset()
    {
        for (int i = 0; i < this.dockStickyTutorial.Length; i++)
        {
            this.dockStickyTutorial[i].Hide();
            this.dockStickyTutorial[i].SetSprite(null);
        }
    }

    /// <summary>
    /// Here id is an array index, not an entry's ID; an id equal to or past the array length is
    /// ignored.
    /// </summary>
    public void SetSprite(int id, Sprite sprite)
    {
        if (id < this.dockStickyTutorial.Length)
        {
            this.dockStickyTutorial[id].SetSprite(sprite);
        }
    }

    /// <summary>
    /// Every entry with a matching ID is highlighted and every other entry loses its highlight, so
    /// an id that matches nothing clears all highlights.
    /// </summary>
    public void Highlight(int id)
    {
        for (int i = 0; i < this.dockStickyTutorial.Length; i++)
        {
            if (this.dockStickyTutorial[i].ID == id)
            {
                this.dockStickyTutorial[i].EnableHighlight();
            }
            else
            {
                this.dockStickyTutorial[i].DisableHighlight();
            }
        }
    }
}
