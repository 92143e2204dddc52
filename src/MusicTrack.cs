/// <summary>
/// Music track choice between main and ambient, with Main as the zero default.
/// </summary>
public enum MusicTrack
{
    Main    = 0,
    Ambient = 1    
}
