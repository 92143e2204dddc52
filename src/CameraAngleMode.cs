/// <summary>
/// Where a camera move takes its angle from: None and LevelDefined keep the level's angle, Override
/// uses the settings' own. None is 0 and the default.
/// </summary>
public enum CameraAngleMode
{
	None = 0,
	LevelDefined,
	Override
}
