/*
 * Parameterless public methods that pass save-data actions to the DataManager singleton, plus one
 * that deletes the cloud save through ISN_GameSaves. Methods of this shape can be wired to Unity
 * UI events. Sync and both delete methods play the interface click sound first; Save and Fetch do
 * not.
 */
using UnityEngine;

public class DataManagerRelay : MonoBehaviour
{
    public void Sync()
    {
        Singleton<UIAudioManager>.Instance.PlayUserInterfaceButton();
        Singleton<DataManager>.Instance.LoadCloudSave();
    }

    public void DeleteLocalData()
    {
        Singleton<UIAudioManager>.Instance.PlayUserInterfaceButton();
        Singleton<DataManager>.Instance.EraseAllData();
    }

    public void DeleteCloudData()
    {
        Singleton<UIAudioManager>.Instance.PlayUserInterfaceButton();

        // Deleting the cloud save needs an authenticated Game Center player; otherwise the method
        // logs a message and returns without deleting anything.
        if (GameCenterManager.IsPlayerAuthenticated == false)
        {
            ISN_Logger.Log("Cannot erase cloud save data, player is not authenticated", LogType.Log);
            return;
        }
        SA.Common.Pattern.Singleton<ISN_GameSaves>.Instance.DeleteSavedGame("MFN_SaveGame");
    }

    public void Save()
    {
        Singleton<DataManager>.Instance.Save();
    }

    public void Fetch()
    {
        Singleton<DataManager>.Instance.FetchSavedGames();
    }

}
