/// <summary>
/// Which framing LevelSettings' "Align camera" previews in the editor.
/// </summary>
public enum AlignCameraTo
{
	ShowLevelBegin = 0,
	ShowGoal,
	ShowLevelComplete,
	ScreenShotFocus
}
