/*
 * Holds one menu panel's row and column, set in the inspector, plus its anchored and world
 * positions captured once in Start. PanelManager looks panels up by row and column and uses these
 * positions as move targets. InvertedBasePosition negates the anchored offset, so (800, 0) gives
 * (-800, 0).
 */
using UnityEngine;

public class PanelMenu : MonoBehaviour, IGrid
{
    [SerializeField]
    private int rowPosition;
    [SerializeField]
    private int columnPosition;
    private Vector2 basePosition;
    private Vector2 worldPosition;

    public Vector2 InvertedBasePosition
    {
        get { return -basePosition; }
    }

    public Vector2 BasePosition
    {
        get { return basePosition; }
    }

    public Vector2 WorldPosition
    {
        get { return worldPosition; }
    }

    public int Row
    {
        get { return rowPosition; }
    }

    public int Column
    {
        get { return columnPosition; }
    }
    

    private void Start()
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        basePosition = rectTransform.anchoredPosition;
        worldPosition = rectTransform.position;
    }
}
