/*
 * Registers itself as the scene's singleton on Awake and keeps a map from level-button ID to each
 * level-select button among its children, inactive ones included.
 */
using System.Collections.Generic;
using UnityEngine;

public class CanvasMenuManager : Singleton<CanvasMenuManager>
{
    private Dictionary<int, SelectLevelButtonMenu> levelButtons = new Dictionary<int, SelectLevelButtonMenu>();


    private void Awake()
    {
        CacheSingleton(this);
    }

    private void FindButtons()
    {
        SelectLevelButtonMenu[] levelButtonsArray = GetComponentsInChildren<SelectLevelButtonMenu>(true);

        for (int i = 0; i < levelButtonsArray.Length; i++)
        {
            // Dictionary.Add throws on a repeated key, so every child button needs a distinct ID.
            levelButtons.Add(levelButtonsArray[i].ID, levelButtonsArray[i]);
        }
    }

    [ContextMenu("Populate level buttons")]
    public void PopulateButtons()
    {
    }
}
