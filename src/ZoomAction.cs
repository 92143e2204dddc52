/*
 * Serializable zoom actions for zooming and for height or distance changes, with None as the
 * default.
 */
using System;

[Serializable]
public enum ZoomAction
{
    None = 0,
    ZoomIn,
    DecreaseHeight,
    IncreseHeight,
    DecreaseDistance,
    IncreaseDistance,
    NA
}
