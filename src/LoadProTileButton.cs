/*
 * Clicking the attached object asks GameplayManager to load "_proTileMapEditor", the same scene
 * DebugManager's L+P chord opens.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LoadProTileButton : MonoBehaviour, IPointerClickHandler
{
    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
        Singleton<GameplayManager>.Instance.LoadLevel("_proTileMapEditor");
    }

    #endregion
}
