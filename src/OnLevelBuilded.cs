/// <summary>
/// Parameterless callback signature with no return value, for a level-built notification.
/// </summary>
public delegate void OnLevelBuilded();
