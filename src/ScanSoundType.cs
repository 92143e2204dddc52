/// <summary>
/// Scan sound playback styles, continuous or stepped, with Continuous as the zero default.
/// </summary>
public enum ScanSoundType
{
    Continuous = 0,
    Step
}
