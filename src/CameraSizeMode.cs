/// <summary>
/// Where a camera move takes its size from; Override uses the settings' own size.
/// </summary>
public enum CameraSizeMode
{
	Override = 0
}
